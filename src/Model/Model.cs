using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Model
{
    /// <summary>
    /// The menu content of one unit type and the connection to the unit. Content files hold the XML
    /// that XmlSerializer writes for this class. Once initialized, a background crawl keeps the
    /// entries' values, visibility and enabled state up to date, about once a second.
    /// </summary>
    [Serializable]
    public class Model
    {
        private Device _device;
        private bool _connectionLostRaised;

        public Model()
        {
            CompleteParameterList = new List<ParameterBase>();
        }

        /// <summary>
        /// Every menu entry of the content, in the order the files list them.
        /// </summary>
        public List<ParameterBase> CompleteParameterList { get; set; }

        [XmlIgnore]
        public KwlSerial ConnectedDeviceSerial { get; set; }

        /// <summary>
        /// Service and OEM mode as the last accepted code set them; the crawl hands them to
        /// CheckDependency.
        /// </summary>
        [XmlIgnore]
        public bool IsServiceMode { get; set; }

        [XmlIgnore]
        public bool IsOemMode { get; set; }

        /// <summary>
        /// Raised with a FactorySettingsUpdateProgress as sender while factory settings are uploaded.
        /// </summary>
        [XmlIgnore]
        public EventHandler OnFactoryDatasetUploadProgressChange;

        /// <summary>
        /// Raised once when the crawl finds the unit gone.
        /// </summary>
        [XmlIgnore]
        public EventHandler OnDeviceConnectionLost;

        #region Content

        /// <summary>
        /// Reads one content file. The name is taken relative to the program's folder.
        /// </summary>
        public static Model ReadFromFile(string fileName)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Model));
            using (StreamReader reader = new StreamReader(ProgramPath(fileName)))
            {
                return (Model)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Reads every *.content file of the folder in name order and joins their entries.
        /// </summary>
        public static Model ReadFromDir(string dirName)
        {
            Model model = new Model();
            foreach (string fileName in Directory.GetFiles(ProgramPath(dirName), "*.content").OrderBy(x => x, StringComparer.Ordinal))
                model.CompleteParameterList.AddRange(ReadFromFile(fileName).CompleteParameterList);
            return model;
        }

        /// <summary>
        /// Adds a documentation group to the right home list, with one entry per file of the folder.
        /// Choosing an entry and OK opens the file. A missing folder adds nothing.
        /// </summary>
        public static Model AddDokumentationParameter(Model model, string dirName)
        {
            string folder = ProgramPath(dirName);
            if (!Directory.Exists(folder))
                return model;

            ushort groupId = (ushort)(model.CompleteParameterList.Select(x => (int)x.GroupId).DefaultIfEmpty(0).Max() + 1);
            model.CompleteParameterList.Add(new ParameterGroup { Name = "Dokumentation", GroupId = groupId, BaseGroupId = 2 });

            foreach (string fileName in Directory.GetFiles(folder).OrderBy(x => x, StringComparer.Ordinal))
            {
                string title = Path.GetFileNameWithoutExtension(fileName);
                model.CompleteParameterList.Add(new ParameterVirtualMultiState
                {
                    Name = title,
                    FallbackValue = title,
                    Identifier = "Anleitung",
                    GroupId = groupId,
                    RawValue = fileName,
                    ExcludedFromProtocoll = true,
                    ParameterStates = new List<ParameterValueState> { new ParameterValueState { Key = fileName, Value = title } }
                });
            }
            return model;
        }

        private static string ProgramPath(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        }

        #endregion

        #region Device

        /// <summary>
        /// Keeps the unit and starts the background crawl.
        /// </summary>
        public void Initialize(HERMESParaInterface hermesInterface, Device device)
        {
            _device = device;
            _connectionLostRaised = false;

            Thread crawlThread = new Thread(CrawlLoop);
            crawlThread.IsBackground = true;
            crawlThread.Start();
        }

        private void CrawlLoop()
        {
            while (CrawlParameters())
                Thread.Sleep(1000);
        }

        /// <summary>
        /// One crawl round: checks each entry's dependencies and reads its value with a new crawler.
        /// An entry whose read fails is skipped for this round. Returns false, and raises
        /// OnDeviceConnectionLost once, when the unit is gone.
        /// </summary>
        public bool CrawlParameters()
        {
            if (_device == null || !_device.IsConnected)
                return ConnectionLost();

            ParameterCrawler crawler = new ParameterCrawler(_device);
            foreach (ParameterBase parameter in CompleteParameterList.ToList())
            {
                try
                {
                    parameter.IsElementVisible = CheckDependencies(parameter.VisibilityDependency, crawler);
                    parameter.IsElementEnabled = CheckDependencies(parameter.EnabledDependency, crawler);
                    parameter.IsElementEnabledStyle = CheckDependencies(parameter.EnabledStyleDependency, crawler);
                    parameter.ReadFromDevice(_device, crawler);
                }
                catch (Exception)
                {
                    if (!_device.IsConnected)
                        return ConnectionLost();
                }
            }
            return true;
        }

        /// <summary>
        /// True when every dependency of the list holds; an entry without a list counts as true.
        /// </summary>
        private bool CheckDependencies(List<ParameterVisibilityDependency> dependencies, ParameterCrawler crawler)
        {
            if (dependencies == null)
                return true;

            bool result = true;
            foreach (ParameterVisibilityDependency dependency in dependencies)
            {
                dependency.CheckDependency(crawler, _device, IsServiceMode, IsOemMode);
                result &= dependency.GetDependencyInfo();
            }
            return result;
        }

        private bool ConnectionLost()
        {
            if (!_connectionLostRaised)
            {
                _connectionLostRaised = true;
                EventHandler handler = OnDeviceConnectionLost;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
            return false;
        }

        /// <summary>
        /// Writes the parameter to the connected unit. A code input sets service and OEM mode for the
        /// next crawl round.
        /// </summary>
        public void WriteParameterToDevice(ParameterBase parameter)
        {
            ParameterCodeInput codeInput = parameter as ParameterCodeInput;
            if (codeInput != null)
            {
                IsServiceMode = codeInput.IsServiceModeEnabled;
                IsOemMode = codeInput.IsOemModeEnabled;
            }
            parameter.WriteToDevice(_device);
        }

        public void StoreParameterToFlash()
        {
            _device.StoreToFlash();
        }

        public void StoreParameterToNVRam()
        {
            _device.StoreToNvRam();
        }

        #endregion

        #region Commissioning document

        /// <summary>
        /// Writes the commissioning protocol of the document entry as a text file named by the
        /// unit's serial (parameter 94) and the time, in the folder Inbetriebnahmeprotokolle beside
        /// the program: date, serial, project, planner, installer, customer and notes, then the name
        /// and value of every menu entry that is not ExcludedFromProtocoll.
        /// </summary>
        public void CreateInstallationDokument(ParameterBase param)
        {
            ParameterInbetriebnahmeAbschluss dokument = (ParameterInbetriebnahmeAbschluss)param;
            DateTime now = DateTime.Now;
            string serial = _device.Parameters[94].RawValue();

            StringBuilder text = new StringBuilder();
            text.AppendLine("Inbetriebnahmeprotokoll");
            text.AppendLine("Datum: " + now.ToString("dd.MM.yyyy HH:mm"));
            text.AppendLine("Seriennummer: " + serial);
            text.AppendLine();
            text.AppendLine("Projekt");
            text.AppendLine("Bezeichnung: " + dokument.Projekt.Bezeichnung);
            text.AppendLine("Nummer: " + dokument.Projekt.Nummer);
            string[] titles = { "Planer", "Installateur", "Kunde" };
            InbetriebnameInfoElements[] infos = { dokument.Planer, dokument.Installateur, dokument.Kunde };
            for (int i = 0; i < infos.Length; i++)
            {
                text.AppendLine();
                text.AppendLine(titles[i]);
                text.AppendLine("Firma: " + infos[i].Firma);
                text.AppendLine("Name: " + infos[i].Vorname + " " + infos[i].Name);
                text.AppendLine("Straße: " + infos[i].Straße);
                text.AppendLine("PLZ/Ort: " + infos[i].PlzOrt);
                text.AppendLine("Land: " + infos[i].Land);
                text.AppendLine("Telefon: " + infos[i].Telefon);
                text.AppendLine("E-Mail: " + infos[i].eMail);
            }
            text.AppendLine();
            text.AppendLine("Notizen");
            text.AppendLine(dokument.Notizen);
            text.AppendLine();
            text.AppendLine("Einstellungen");
            foreach (ParameterBase parameter in CompleteParameterList.Where(x => !x.ExcludedFromProtocoll))
                text.AppendLine(parameter.Name + ": " + parameter.Value);

            string folder = ProgramPath("Inbetriebnahmeprotokolle");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, serial + "_" + now.ToString("yyyy-MM-dd_HH-mm-ss") + ".txt"), text.ToString(), Encoding.UTF8);
        }

        #endregion

        #region Factory settings

        /// <summary>
        /// Uploads the factory dataset and then the serial (parameter 94) to the unit and stores
        /// them to flash and NVRAM. Progress is raised after each write, one step per value and one
        /// for the serial; the last report carries UPDATE_STATE_DONE, or UPDATE_STATE_FAILED when
        /// a write or store fails (the upload stops there).
        /// </summary>
        public void UploadFactorySettings(KwlDataset.ExportDataStructure dataset, string serial)
        {
            Action<FactorySettingsUpdateProgress> report = delegate(FactorySettingsUpdateProgress sender)
            {
                EventHandler handler = OnFactoryDatasetUploadProgressChange;
                if (handler != null)
                    handler(sender, EventArgs.Empty);
            };

            FactorySettingsUpdateProgress progress = new FactorySettingsUpdateProgress();
            progress.Progress = new FactorySettingsUpdateProgress.ProgressValues { Minimum = 0, Maximum = dataset.Werte.Count + 1, Value = 0 };
            progress.State = FactorySettingsUpdateState_e.UPDATE_STATE_RUNNING;
            report(progress);

            try
            {
                foreach (KwlDataset.DatasetValue value in dataset.Werte)
                {
                    _device.Parameters[value.ParaId].WriteToDevice(value.Value, value.SubId);
                    progress.Progress.Value++;
                    report(progress);
                }

                _device.Parameters[(ushort)94].WriteToDevice(serial, 0);
                progress.Progress.Value++;
                _device.StoreToFlash();
                _device.StoreToNvRam();
                progress.State = FactorySettingsUpdateState_e.UPDATE_STATE_DONE;
            }
            catch (Exception)
            {
                progress.State = FactorySettingsUpdateState_e.UPDATE_STATE_FAILED;
            }
            report(progress);
        }

        #endregion
    }
}
