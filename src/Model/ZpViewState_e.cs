
/*
 * Six view states of the schedule screens, with codes 0 to 5 in the order declared.
 */
namespace KwlInbetriebnahme.Model
{
    public enum ZpViewState_e
    {
        ZP_VIEW_STATE_DAY_SELECTION,
        ZP_VIEW_STATE_EDIT_VALUES,
        ZP_VIEW_STATE_EDIT_SINGLE_VALUE,
        ZP_VIEW_STATE_SHOW_PLOT,
        ZP_VIEW_STATE_SOURCE_DAY_SELECTION,
        ZP_VIEW_STATE_TARGET_DAY_SELECTION
    }
}
