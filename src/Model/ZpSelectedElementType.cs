
/*
 * The twelve values of a ZeitprogrammTag day: codes 0–3 are start times, 4–7 end times, 8–11 fan
 * levels.
 */
namespace KwlInbetriebnahme.Model
{
    public enum ZpSelectedElementType
    {
        StartZeitSeg1,
        StartZeitSeg2,
        StartZeitSeg3,
        StartZeitSeg4,
        EndZeitSeg1,
        EndZeitSeg2,
        EndZeitSeg3,
        EndZeitSeg4,
        LuftstufeSeg1,
        LuftstufeSeg2,
        LuftstufeSeg3,
        LuftstufeSeg4
    }
}
