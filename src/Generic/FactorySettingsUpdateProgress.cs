
namespace KwlInbetriebnahme.Generic
{
    /// <summary>
    /// Where a factory settings upload stands. MainViewModel passes it on as uint, and
    /// FactorySettingsUpdateView picks its label by these numbers.
    /// </summary>
    public enum FactorySettingsUpdateState_e
    {
        UPDATE_STATE_IDLE = 0,
        UPDATE_STATE_RUNNING = 1,
        UPDATE_STATE_DONE = 2,
        UPDATE_STATE_FAILED = 3
    }

    /// <summary>
    /// Sent with Model.OnFactoryDatasetUploadProgressChange: how many of the upload's writes are done.
    /// </summary>
    public class FactorySettingsUpdateProgress
    {
        public class ProgressValues
        {
            public int Minimum { get; set; }
            public int Maximum { get; set; }
            public double Value { get; set; }
        }

        public ProgressValues Progress { get; set; }
        public FactorySettingsUpdateState_e State { get; set; }
    }
}
