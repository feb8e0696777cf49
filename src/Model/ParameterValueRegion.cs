using System.Linq;
using System.Xml.Serialization;
using System.Windows;

namespace KwlInbetriebnahme.Model
{
      /// <summary>
      /// This class is used for values that have a defined range. 
      /// A value text (like "analog off" or similar) may be defined for
      /// this range. After loading a density profile for a device this type
      /// may hold the correct value for a parameter independently of the
      /// firmware type/version.
      /// 
      /// The "range" consistes of:
      ///   - the lower range (if lower or equal the defined value)
      ///   - and the higher range (if higher than the lower range value or equal the value)
      ///   - a value which represents the string value from the database
      /// </summary>
   public class ParameterValueRegion
   {
      /// <summary>
      /// Lower bound of this value range (included).
      /// </summary>
      public float   Begin { get; set; }

      /// <summary>
      /// Upper bound of this value range ( not included).
      /// </summary>
      public float   End   { get; set; }

      /// <summary>
      /// Base value given when parameter database is loaded.
      /// </summary>
      public string  Value { get; set; }
   }
}
