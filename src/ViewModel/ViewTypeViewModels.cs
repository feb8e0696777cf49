/*
 * Defines a family of view models that share one base holding a ParameterBase and otherwise add
 * nothing. The base derives from ViewModelBase and exposes a settable Parameter. Every subclass
 * below has an empty body, so instances of different subclasses carry the same data and differ
 * only in their runtime type. Code that must tell them apart can do so only by type, not by any
 * member declared here.
 */
using KwlInbetriebnahme.Model;
namespace KwlInbetriebnahme.ViewModel
{
    /// <summary>
    /// Holds the single piece of state every subclass inherits, so a member added here is added to
    /// all of the types below.
    /// </summary>
    public class ViewTypeViewModelBase : ViewModelBase
    {
        /// <summary>
        /// A plain auto-property: its setter raises no change notification of its own and accepts
        /// null, so anything reading Parameter must allow for it being unset until a caller assigns
        /// it.
        /// </summary>
        public ParameterBase Parameter { get; set; }
    }


    /// <summary>
    /// Empty body; this class and each one after it exist only as distinct types deriving from the
    /// base.
    /// </summary>
    public class HomeViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ConfigHomeViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterGroupViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterGroupWithMsgAndActionViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterStringEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterStringValueEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterMultiStateEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterVirtualMultiStateEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterEnOceanAnlernmodusViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterEnOceanEEpEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterEnOceanNameEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterEnOceanDeviceEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterWlanSsidSelectViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ReadOnlyParameterEnOceanDeviceStatusViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterDatasetViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterInbetriebnahmeAbschlussViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterCodeInputViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpShowViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpCopyDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpSingleDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpCopySingleDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterTimeEditViewTypeViewModel : ViewTypeViewModelBase
    { }
    public class ParameterDateEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterSingleErrorViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpTimeEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterZpLuftstufeEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ParameterIpAdrEditViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class MessageViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class ConnectionViewTypeViewModel : ViewTypeViewModelBase
    { }

    public class SerialNumberInputViewTypeViewModel : ViewTypeViewModelBase
    { }

    /// <summary>
    /// Like the others, this type adds nothing. Giving one of these types its own members would
    /// make it the only one that differs in data rather than in type alone.
    /// </summary>
    public class FactorySettingsUpdateViewTypeViewModel : ViewTypeViewModelBase
    { }
}
