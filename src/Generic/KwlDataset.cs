using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace KwlInbetriebnahme.Generic
{
    public enum KwlDatasetType_e
    {
        DATASET_TYPE_KWL,
        DATASET_TYPE_DLZ
    }

    /// <summary>
    /// Why a serial has no factory dataset.
    /// </summary>
    public enum KwlDatasetError_e
    {
        ERROR_NONE,
        ERROR_NO_DATASET_LOADED,
        ERROR_SERIAL_INVALID,
        ERROR_UNKNOWN_PART_NUMBER
    }

    /// <summary>
    /// The factory datasets of one unit family, read from a dataset file (the XML XmlSerializer
    /// writes for DatasetFile).
    /// </summary>
    public class KwlDataset
    {
        /// <summary>
        /// One value of a factory dataset: written as text to the sub-id of the unit's parameter.
        /// </summary>
        public class DatasetValue
        {
            public ushort ParaId { get; set; }
            public ushort SubId { get; set; }
            public string Value { get; set; }
        }

        /// <summary>
        /// The factory dataset of one unit type, found by the part number the serial starts with.
        /// </summary>
        public class ExportDataStructure
        {
            public string ArtikelnummerAlsTeilDerSeriennummer { get; set; }
            public string GeraeteName { get; set; }
            public List<DatasetValue> Werte { get; set; }
        }

        /// <summary>
        /// The content of a dataset file: its unit family and its datasets.
        /// </summary>
        public class DatasetFile
        {
            public KwlDatasetType_e Type { get; set; }
            public List<ExportDataStructure> Datensatz { get; set; }
        }

        /// <summary>
        /// The loaded file; null until a file of the asked type was read.
        /// </summary>
        public DatasetFile Data { get; set; }

        /// <summary>
        /// Reads the dataset file, its name taken relative to the program's folder. False, and Data
        /// left as it was, when the file is missing or holds datasets of another type.
        /// </summary>
        public bool ReadDatasetFromFile(string fileName, KwlDatasetType_e type)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(path))
                return false;

            DatasetFile file;
            XmlSerializer serializer = new XmlSerializer(typeof(DatasetFile));
            using (StreamReader reader = new StreamReader(path))
            {
                file = (DatasetFile)serializer.Deserialize(reader);
            }
            if (file.Type != type)
                return false;

            Data = file;
            return true;
        }

        /// <summary>
        /// ERROR_NONE when a dataset is loaded for the part number of the valid serial.
        /// </summary>
        public KwlDatasetError_e CheckSerialForKnownDataset(string serial)
        {
            if (Data == null || Data.Datensatz == null)
                return KwlDatasetError_e.ERROR_NO_DATASET_LOADED;
            if (!new KwlSerial(serial).IsSerialValid)
                return KwlDatasetError_e.ERROR_SERIAL_INVALID;
            if (GetDatasetFromSerial(serial) == null)
                return KwlDatasetError_e.ERROR_UNKNOWN_PART_NUMBER;
            return KwlDatasetError_e.ERROR_NONE;
        }

        /// <summary>
        /// The first loaded dataset whose part number equals the serial's; null when none does.
        /// </summary>
        public ExportDataStructure GetDatasetFromSerial(string serial)
        {
            string partNumber = new KwlSerial(serial).PartNumberFromSerial;
            foreach (ExportDataStructure dataset in Data.Datensatz)
            {
                if (dataset.ArtikelnummerAlsTeilDerSeriennummer == partNumber)
                    return dataset;
            }
            return null;
        }
    }
}
