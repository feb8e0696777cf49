/*
 * Keeps default texts between program runs in the .NET application settings store: 27 string
 * properties in the Projekt, Planer, Installateur and Kunde groups, plus NotizenIBS. Each property
 * reads and writes the base class indexer under its own name. The base class loads stored values
 * on first access and falls back to the attribute default otherwise. Callers take the one instance
 * from Default, set properties and call Save() so that changes outlive the process.
 */
namespace KwlInbetriebnahme.Properties
{
    /// <summary>
    /// User settings of the program: the defaults of the commissioning document. Every value is a
    /// user-scoped string, empty until Save() has stored another.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once, when the class is first used. Synchronized marks it so that reads and
        /// writes through the indexer take a lock, and the cast back to Settings keeps the typed
        /// properties.
        /// </summary>
        private static Settings defaultInstance = (Settings)System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        /// <summary>
        /// Hands out that same instance on every call, so values set through it are seen by all
        /// code that reads Default.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// UserScopedSetting makes the value per Windows user and writable at run time, stored in
        /// that user's config file; DefaultSettingValue supplies the text used while no value is
        /// stored.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string ProjektBezeichnung
        {
            // The key must equal the property name exactly, as the base class registers each
            // setting under its property name; a mismatch throws SettingsPropertyNotFoundException
            // on first use. The same holds for every property below.
            get { return (string)this["ProjektBezeichnung"]; }
            // Goes through the base indexer, which raises SettingChanging, where a handler can
            // cancel, and then PropertyChanged; the new text stays in memory until Save() writes
            // it.
            set { this["ProjektBezeichnung"] = value; }
        }

        /// <summary>
        /// Kept as text, so leading zeros and letters survive unchanged; no property here checks
        /// format.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string ProjektNummer
        {
            get { return (string)this["ProjektNummer"]; }
            set { this["ProjektNummer"] = value; }
        }

        /// <summary>
        /// First of the eight Planer fields; the Installateur and Kunde groups below repeat the
        /// same eight, field for field, under their own prefixes.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerFirma
        {
            get { return (string)this["PlanerFirma"]; }
            set { this["PlanerFirma"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerStrasse
        {
            get { return (string)this["PlanerStrasse"]; }
            set { this["PlanerStrasse"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerPlzOrt
        {
            get { return (string)this["PlanerPlzOrt"]; }
            set { this["PlanerPlzOrt"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerLand
        {
            get { return (string)this["PlanerLand"]; }
            set { this["PlanerLand"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerName
        {
            get { return (string)this["PlanerName"]; }
            set { this["PlanerName"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerVorname
        {
            get { return (string)this["PlanerVorname"]; }
            set { this["PlanerVorname"] = value; }
        }

        /// <summary>
        /// Phone numbers stay as typed, with spaces, '+' and leading zeros, since nothing converts
        /// them to a number.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerTelefon
        {
            get { return (string)this["PlanerTelefon"]; }
            set { this["PlanerTelefon"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string PlanerEmail
        {
            get { return (string)this["PlanerEmail"]; }
            set { this["PlanerEmail"] = value; }
        }

        /// <summary>
        /// Installateur group: same eight fields and order as the Planer group, each under its own
        /// key.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurFirma
        {
            get { return (string)this["InstallateurFirma"]; }
            set { this["InstallateurFirma"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurStrasse
        {
            get { return (string)this["InstallateurStrasse"]; }
            set { this["InstallateurStrasse"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurPlzOrt
        {
            get { return (string)this["InstallateurPlzOrt"]; }
            set { this["InstallateurPlzOrt"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurLand
        {
            get { return (string)this["InstallateurLand"]; }
            set { this["InstallateurLand"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurName
        {
            get { return (string)this["InstallateurName"]; }
            set { this["InstallateurName"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurVorname
        {
            get { return (string)this["InstallateurVorname"]; }
            set { this["InstallateurVorname"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurTelefon
        {
            get { return (string)this["InstallateurTelefon"]; }
            set { this["InstallateurTelefon"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string InstallateurEmail
        {
            get { return (string)this["InstallateurEmail"]; }
            set { this["InstallateurEmail"] = value; }
        }

        /// <summary>
        /// Kunde group, the third copy of those eight fields.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeFirma
        {
            get { return (string)this["KundeFirma"]; }
            set { this["KundeFirma"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeStrasse
        {
            get { return (string)this["KundeStrasse"]; }
            set { this["KundeStrasse"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundePlzOrt
        {
            get { return (string)this["KundePlzOrt"]; }
            set { this["KundePlzOrt"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeLand
        {
            get { return (string)this["KundeLand"]; }
            set { this["KundeLand"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeName
        {
            get { return (string)this["KundeName"]; }
            set { this["KundeName"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeVorname
        {
            get { return (string)this["KundeVorname"]; }
            set { this["KundeVorname"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeTelefon
        {
            get { return (string)this["KundeTelefon"]; }
            set { this["KundeTelefon"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string KundeEmail
        {
            // After the first load the base class serves cached values; rereading the file needs
            // Reload(), so changes saved by another process stay unseen until then.
            get { return (string)this["KundeEmail"]; }
            set { this["KundeEmail"] = value; }
        }

        /// <summary>
        /// The only setting outside the four groups; a single free-text value.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string NotizenIBS
        {
            get { return (string)this["NotizenIBS"]; }
            // Takes any string, empty included, with no length limit or check, like every setter
            // here.
            set { this["NotizenIBS"] = value; }
        }
    }
}
