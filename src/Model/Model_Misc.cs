using System.Linq;

namespace KwlInbetriebnahme.Model
{
      /// <summary>
      /// Item which represents a state consisting of a key/value pair.
      /// 
      /// This type is used for items which take several possible values.
      /// 
      /// Example:
      /// 
      /// Key     Value
      /// 0              Dritter Anschluss zu
      /// 1              Dritter Anschluss auf
      /// 2              Dritter Anschluss zu
      /// </summary>
   public class ParameterValueState
   {
      /// <summary>
      /// Key of the possible value
      /// </summary>
      public string   Key   { get; set; }

      /// <summary>
      /// Value/description for the given key
      /// </summary>
      public string   Value { get; set; }
   }

   /// <summary>
   /// Item which denotes the dependency status of another item.
   /// </summary>
   public class ParameterDependencyElement
   {
      /// <summary>
      /// ID of the dependent item (if not empty)
      /// </summary>
      public string Key { get; set; }

      /// <summary>
      /// ID of the dependent item (if not empty)
      /// </summary>
      public string Identifier { get; set; }

      /// <summary>
      /// If item is enabled
      /// </summary>
      public bool IsEnabled { get; set; }
   }

   /// <summary>
   /// Holding project information that should be stored in commissioning protocol.
   /// </summary>
   public class InbetriebnameProjekt
   {
      /// <summary>
      /// Title of the current project
      /// </summary>
      public string Bezeichnung { get; set; }

      /// <summary>
      /// Identifier for the current project.
      /// </summary>
      public string Nummer { get; set; }

      /// <summary>
      /// Stores the current information as default value
      /// </summary>
      public void StoreDefaultValue()
      {
         // Overwrites the saved project fields with the current ones, including null or empty
         // values, so clearing a field here also clears it for the next session.
         KwlInbetriebnahme.Properties.Settings.Default.ProjektBezeichnung  = Bezeichnung;
         KwlInbetriebnahme.Properties.Settings.Default.ProjektNummer       = Nummer;
         // Save persists every pending change on the shared Settings.Default object, not only the
         // two fields assigned above; without it the values last only until the process exits.
         KwlInbetriebnahme.Properties.Settings.Default.Save();
      }

      /// <summary>
      /// Constructor, loads project information from last session
      /// </summary>
      public InbetriebnameProjekt()
      {
         // Values are copied once at construction; a later StoreDefaultValue from another instance
         // does not update this object.
         Bezeichnung = KwlInbetriebnahme.Properties.Settings.Default.ProjektBezeichnung;
         Nummer      = KwlInbetriebnahme.Properties.Settings.Default.ProjektNummer;
      }
   }

   /// <summary>
   /// Base element for storing installer information that should be put into commissioning protocol.
   /// 
   /// The information like "planner" and "insterllater" differ only by a prefix concerning the 
   /// application settings, therefore this is the base class.
   /// </summary>
   public abstract class InbetriebnameInfoElements
   {
      /// <summary>
      /// Company information
      /// </summary>
      public string  Firma     { get; set; }

      /// <summary>
      /// Company information (street)
      /// </summary>
      public string  Straße    { get; set; }

      /// <summary>
      /// Company information (zip code and city)
      /// </summary>
      public string  PlzOrt    { get; set; }

      /// <summary>
      /// Company information (state code)
      /// </summary>
      public string  Land      { get; set; }

      /// <summary>
      /// Company informatoin (name of installer - person)
      /// </summary>
      public string  Name      { get; set; }

      /// <summary>
      /// Company informatoin (first name of installer - person)
      /// </summary>
      public string  Vorname   { get; set; }

      /// <summary>
      /// Company informatoin (phone of installer - company)
      /// </summary>
      public string  Telefon   { get; set; }

      /// <summary>
      /// Company informatoin (e-mail)
      /// </summary>
      public string  eMail     { get; set; }
   }

   /// <summary>
   /// Hold information about planer company, should be written into commissioning protocol.
   /// </summary>
   public class InbetriebnamePlanerInfo : InbetriebnameInfoElements
   {
      /// <summary>
      /// Stores current information for next startup (application settings)
      /// </summary>
      public void StoreDefaultValue()
      {
         // Each subclass maps the shared properties onto its own prefixed setting names, with
         // Straße stored under a key ending in Strasse. This key set must match the one read in
         // the constructor exactly, or a value is saved but never restored.
         KwlInbetriebnahme.Properties.Settings.Default.PlanerFirma   = Firma;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerStrasse = Straße;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerPlzOrt  = PlzOrt;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerLand    = Land;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerName    = Name;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerVorname = Vorname;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerTelefon = Telefon;
         KwlInbetriebnahme.Properties.Settings.Default.PlanerEmail   = eMail;
         // Save also writes any installer, customer or project values already assigned to
         // Settings.Default but not yet saved.
         KwlInbetriebnahme.Properties.Settings.Default.Save();
      }

      /// <summary>
      /// Constructor, retrieves information form last session (application settings).
      /// </summary>
      public InbetriebnamePlanerInfo()
      {
         // Loads the values last saved by StoreDefaultValue; the keys mirror that method one to
         // one.
         Firma   = KwlInbetriebnahme.Properties.Settings.Default.PlanerFirma;
         Straße  = KwlInbetriebnahme.Properties.Settings.Default.PlanerStrasse;
         PlzOrt  = KwlInbetriebnahme.Properties.Settings.Default.PlanerPlzOrt;
         Land    = KwlInbetriebnahme.Properties.Settings.Default.PlanerLand;
         Name    = KwlInbetriebnahme.Properties.Settings.Default.PlanerName;
         Vorname = KwlInbetriebnahme.Properties.Settings.Default.PlanerVorname;
         Telefon = KwlInbetriebnahme.Properties.Settings.Default.PlanerTelefon;
         eMail   = KwlInbetriebnahme.Properties.Settings.Default.PlanerEmail;
      }
   }

   /// <summary>
   /// Hold information about installer company, should be written into commissioning protocol.
   /// </summary>
   public class InbetriebnameInstallateurInfo : InbetriebnameInfoElements
   {
      /// <summary>
      /// Stores current information for next startup (application settings)
      /// </summary>
      public void StoreDefaultValue()
      {
         // Same field mapping as the planner class with the Installateur prefix; a new base class
         // property needs a matching setting and an entry both here and in the constructor.
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurFirma   = Firma;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurStrasse = Straße;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurPlzOrt  = PlzOrt;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurLand    = Land;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurName    = Name;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurVorname = Vorname;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurTelefon = Telefon;
         KwlInbetriebnahme.Properties.Settings.Default.InstallateurEmail   = eMail;
         KwlInbetriebnahme.Properties.Settings.Default.Save();
      }

      /// <summary>
      /// Constructor, retrieves information form last session (application settings).
      /// </summary>
      public InbetriebnameInstallateurInfo()
      {
         // Reads only the Installateur keys written by StoreDefaultValue above; nothing comes from
         // the planner or customer settings.
         Firma   = KwlInbetriebnahme.Properties.Settings.Default.InstallateurFirma;
         Straße  = KwlInbetriebnahme.Properties.Settings.Default.InstallateurStrasse;
         PlzOrt  = KwlInbetriebnahme.Properties.Settings.Default.InstallateurPlzOrt;
         Land    = KwlInbetriebnahme.Properties.Settings.Default.InstallateurLand;
         Name    = KwlInbetriebnahme.Properties.Settings.Default.InstallateurName;
         Vorname = KwlInbetriebnahme.Properties.Settings.Default.InstallateurVorname;
         Telefon = KwlInbetriebnahme.Properties.Settings.Default.InstallateurTelefon;
         eMail   = KwlInbetriebnahme.Properties.Settings.Default.InstallateurEmail;
      }
   }

   /// <summary>
   /// Hold information about customer, should be written into commissioning protocol.
   /// </summary>
   public class InbetriebnameKundeInfo : InbetriebnameInfoElements
   {
       /// <summary>
       /// Stores current information for next startup (application settings)
       /// </summary>
       public void StoreDefaultValue()
       {
           // Customer data uses the Kunde prefix; these eight assignments must stay in step with
           // the constructor below.
           KwlInbetriebnahme.Properties.Settings.Default.KundeFirma = Firma;
           KwlInbetriebnahme.Properties.Settings.Default.KundeStrasse = Straße;
           KwlInbetriebnahme.Properties.Settings.Default.KundePlzOrt = PlzOrt;
           KwlInbetriebnahme.Properties.Settings.Default.KundeLand = Land;
           KwlInbetriebnahme.Properties.Settings.Default.KundeName = Name;
           KwlInbetriebnahme.Properties.Settings.Default.KundeVorname = Vorname;
           KwlInbetriebnahme.Properties.Settings.Default.KundeTelefon = Telefon;
           KwlInbetriebnahme.Properties.Settings.Default.KundeEmail = eMail;
           // Each info class writes its own keys, so calling the three StoreDefaultValue methods
           // in any order gives the same saved result.
           KwlInbetriebnahme.Properties.Settings.Default.Save();
       }

       /// <summary>
       /// Constructor, retrieves information form last session (application settings).
       /// </summary>
       public InbetriebnameKundeInfo()
       {
           // Restores the customer fields from the Kunde keys; values are copied once and do not
           // follow later changes to the settings.
           Firma = KwlInbetriebnahme.Properties.Settings.Default.KundeFirma;
           Straße = KwlInbetriebnahme.Properties.Settings.Default.KundeStrasse;
           PlzOrt = KwlInbetriebnahme.Properties.Settings.Default.KundePlzOrt;
           Land = KwlInbetriebnahme.Properties.Settings.Default.KundeLand;
           Name = KwlInbetriebnahme.Properties.Settings.Default.KundeName;
           Vorname = KwlInbetriebnahme.Properties.Settings.Default.KundeVorname;
           Telefon = KwlInbetriebnahme.Properties.Settings.Default.KundeTelefon;
           eMail = KwlInbetriebnahme.Properties.Settings.Default.KundeEmail;
       }
   }
}
