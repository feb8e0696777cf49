using System;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// Choice of a dataset among ParameterStates. The edit view preselects the first state, and OK
    /// writes the chosen key.
    /// </summary>
    [Serializable]
    public class ParameterDataset : ParameterMultiState
    {
    }
}
