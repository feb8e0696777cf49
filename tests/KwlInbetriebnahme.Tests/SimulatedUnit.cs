using System.Linq;
using System.Reflection;
using HERMES.Interface;
using KwlInbetriebnahme.ViewModel;

namespace KwlInbetriebnahme.Tests
{
    /// <summary>
    /// Finds a unit of the device stand-in the way MainViewModel.Connect looks for units.
    /// </summary>
    internal static class SimulatedUnit
    {
        /// <summary>
        /// A fresh copy of the simulated unit whose name holds kind ("KWL", "DLZ-K" or "DLZ-O").
        /// </summary>
        public static Device Find(string kind = "KWL")
        {
            HERMESParaInterface hermes = new HERMESParaInterface();
            hermes.UsbLookForDevices(0x1252, -1);
            hermes.UsbLookForDevices(0x24A8, -1);
            return hermes.Devices.Find(d => d.Name.Contains(kind));
        }

        /// <summary>
        /// The model with the given entries, connected to the unit.
        /// </summary>
        public static Model.Model Connect(Device dev, params Model.ParameterBase[] parameters)
        {
            Model.Model model = new Model.Model();
            model.CompleteParameterList.AddRange(parameters);
            model.Initialize(null, dev);
            return model;
        }

        /// <summary>
        /// The view model at home, with the model that Connect would have set.
        /// </summary>
        public static MainViewModel ViewModel(Model.Model model)
        {
            var viewModel = new MainViewModel();
            viewModel.ViewStack.Pop();
            typeof(MainViewModel).GetField("KwlModel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(viewModel, model);
            return viewModel;
        }

        /// <summary>
        /// The entry of the shipped KWL content with the name at the sub-id.
        /// </summary>
        public static T KwlEntry<T>(string name, ushort subId = 0) where T : Model.ParameterBase
        {
            return Model.Model.ReadFromDir("KWL_Content_DE").CompleteParameterList.OfType<T>().Single(p => p.Name == name && p.SubId == subId);
        }
    }
}
