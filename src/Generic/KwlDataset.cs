using System;
using System.Collections.Generic;
using HERMES.Interface;
using KwlInbetriebnahme.Generic;

namespace KwlInbetriebnahme.Generic
{
    public enum KwlDatasetType_e
    {
        DATASET_TYPE_KWL,
        DATASET_TYPE_DLZ
    }

    public enum KwlDatasetError_e
    {
        ERROR_NONE
    }

    public class KwlDataset
    {
        public class ExportDataStructure
        {
            public string ArtikelnummerAlsTeilDerSeriennummer { get; set; }
            public string GeraeteName { get; set; }
        }

        public class DatasetFile
        {
            public List<ExportDataStructure> Datensatz { get; set; }
        }

        public DatasetFile Data { get; set; }

        public bool ReadDatasetFromFile(string fileName, KwlDatasetType_e type)
        {
            return false;
        }

        public KwlDatasetError_e CheckSerialForKnownDataset(string serial)
        {
            return KwlDatasetError_e.ERROR_NONE;
        }

        public ExportDataStructure GetDatasetFromSerial(string serial)
        {
            return null;
        }
    }
}
