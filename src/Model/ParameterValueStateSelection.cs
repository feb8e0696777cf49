using System.Linq;
using System.Xml.Serialization;
using System.Windows;

namespace KwlInbetriebnahme.Model
{
      /// <summary>
      /// Item which represents a state consisting of a key/value pair including if it is selected or not.
      /// 
      /// This type is used for items which take several possible values and may
      /// take one of the values added from a databse. 
      /// </summary>
   public class ParameterValueStateSelection
   {
      /// <summary>
      /// Key for value
      /// </summary>
      public string  Key      { get; set; }

      /// <summary>
      /// Value/description for the given key
      /// </summary>
      public string  Value    { get; set; }

      /// <summary>
      /// If this value is currently selected/active
      /// </summary>
      public bool    Selected { get; set; }
   }
}
