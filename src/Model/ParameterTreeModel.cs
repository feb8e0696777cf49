using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;

namespace KwlInbetriebnahme.Model
{
   /// <summary>
   /// This is the class which is exactly the root of the tree view.
   ///
   /// As the root holds nothing which is needed for evaluation and display
   /// a value may differ from the behaviour of a "normal" parameter class.
   /// </summary>
   [Serializable]
   public class RootParameter   : ParameterBase
   {
      /// <summary>
      /// Holds the name of the parameter for display. The name is always "", the
      /// property has only been inherited as an empty element is created for xaml
      /// in the project.
      /// </summary>
      public override string Name
      {
         get;
         set;
      }

      /// <summary>
      /// The root has no value of its own and shows its name, as a group does.
      /// </summary>
      public override string Value
      {
         get { return Name; }
      }
   }

   /// <summary>
   /// This is the base class for parameter items which may not be changed from the tree view.
   /// </summary>
   [Serializable]
   public abstract class ReadOnlyParameterBase : ParameterBase
   {
      /// <summary>
      /// Path to an icon displayed beside the current entry.
      /// May be empty.
      /// </summary>
      public string IconPath
      {
         get;
         set;
      }

      /// <summary>
      /// Reads the value for this parameter from the device.
      /// </summary>
      /// <param name="dev">Device where the parameters are read from</param>
      /// <param name="crawler">Crawler used for evaluation</param>
      public override void ReadFromDevice( HERMES.Interface.Device dev,
                                           KwlInbetriebnahme.Generic.ParameterCrawler crawler )
      {
         // read values
         string val = "";

         // concatenate all subid values
         if (SubIdCount > 0)
         {
            // Sub-IDs are read in order from 0 to SubIdCount-1 and joined with "|"; three sub-IDs
            // with raw values 5, 7 and 9 give "5|7|9". With a SubIdCount of zero only the single
            // SubId is read.
            for (ushort j = 0; j < SubIdCount; j++)
            {
               // The separator goes before every value but the first, so there is no leading or
               // trailing bar.
               if (j != 0)
                  val += "|";
               val += crawler.RawValue(ParaId, j, false);
            }
         }
         else
            val = crawler.RawValue(ParaId, SubId, false);

         // RawValue is set on the UI thread through a synchronous Invoke, so it is updated before
         // this method returns. Without an Application nothing is assigned, and any exception from
         // the dispatcher is discarded, leaving the previous RawValue in place.
         try
         {
             // might not work in unit test
             if (System.Windows.Application.Current != null)
                 System.Windows.Application.Current.Dispatcher.Invoke((Func<string>)(() => RawValue = val));
         }
         catch { }
      }
   }

   /// <summary>
   /// This is the base class for tree view items that may be changed from the user.
   /// It adds "editable values" which have to be defined as well as the ability
   /// for the current value to be dispalyed inside an edit field instead of a
   /// raw value field.
   /// </summary>
   [Serializable]
   public abstract class EditableParameterBase : ParameterBase
   {
      /// <summary>
      /// Path to an icon displayed beside the current entry.
      /// May be empty.
      /// </summary>
      public string IconPath
      {
         get;
         set;
      }

      /// <summary>
      /// The value which is visualized in an edit field under this tree view item.
      /// </summary>
      public string EditText
      {
         get;
         set;
      }

      /// <summary>
      /// Minimum value for this parameter (may be override if this property may
      /// not be used).
      /// </summary>
      public virtual float MinValue
      {
         get;
         set;
      }

      /// <summary>
      /// Maximum value for this parameter (may be override if this property may
      /// not be used).
      /// </summary>
      public virtual float MaxValue
      {
         get;
         set;
      }

      /// <summary>
      /// The increment which is used when increment and decrement
      /// methods are called.
      /// </summary>
      public float Increment
      {
         get;
         set;
      }

      /// <summary>
      /// Reads the value for this parameter from the device.
      /// </summary>
      /// <param name="dev">Device where the parameters are read from</param>
      /// <param name="crawler">Crawler used for evaluation</param>
      public override void ReadFromDevice( HERMES.Interface.Device dev, 
                                           KwlInbetriebnahme.Generic.ParameterCrawler crawler )
      {
         // read values
         string val = "";
         
         // concatenate all subid values
         if (SubIdCount > 0)
         {
            // Same joining rule as the read-only variant, but here a dispatcher exception is not
            // caught and reaches the caller.
            for (ushort j = 0; j < SubIdCount; j++)
            {
               if( j != 0 )
                  val += "|";
               val += crawler.RawValue( ParaId, j, false );
            }
         }
         else
            val = crawler.RawValue( ParaId, SubId, false );

         // might not work in unit test
         if( System.Windows.Application.Current != null )
            System.Windows.Application.Current.Dispatcher.Invoke(
               (Func<string>)(() => RawValue = val) );
      }

      /// <summary>
      /// Helperfor inrement / decrement operation
      /// </summary>
      /// <param name="incr">value which is added to current value</param>
      private void change_value( float incr )
      {
         // A RawValue that does not parse as float, such as a joined multi-sub-ID value, leaves
         // the value unchanged.
         float value = 0.0f;
         if( float.TryParse( RawValue, out value ) )
         {
            value += incr;

            // MaxValue is checked first, so if MinValue were above MaxValue the result would end
            // at MinValue. Example: 18 plus 5 with a maximum of 20 gives 20.
            if ( value > MaxValue )
               value = MaxValue;

            if ( value < MinValue )
               value = MinValue;

            // Parsing and formatting both use the current culture, so a decimal value written here
            // parses back on the next step.
            RawValue = value.ToString();
         }
      }

      /// <summary>
      /// Increments current value by the increment value which was defined in the
      /// constructor.
      /// </summary>
      public void ValueIncrement()
      {
         change_value( Increment );
      }

      /// <summary>
      /// Decrements current value by the increment value which was defined in the
      /// constructor.
      /// </summary>
      public void ValueDecrement()
      {
         change_value( -Increment );
      }

      /// <summary>
      /// Returns if the Property Value may be incremented by the increment parameter.
      /// </summary>
      /// <returns>true if Value +incr is smaller or equal MaxValue, else false</returns>
      public bool CanIncrement()
      {
         float value = 0.0f;
         if( float.TryParse( RawValue, out value ) )
         {
            // Only the current value is compared, not value plus Increment; 19 with maximum 20 and
            // increment 5 returns true and the step is clamped to 20. Text that does not parse
            // returns false.
            if ( value < MaxValue )
               return true;
         }
         return false;
      }

      /// <summary>
      /// Returns if the Property Value may be decremented by the increment parameter.
      /// </summary>
      /// <returns>true if Value +incr is bigger or equal MinValue, else false</returns>
      public bool CanDecrement()
      {
         float value = 0.0f;
         if (float.TryParse(RawValue, out value))
         {
            // Mirror of CanIncrement: a value at or below MinValue, or text that does not parse,
            // returns false.
            if ( value > MinValue )
               return true;
         }
         return false;
      }

      /// <summary>
      /// Constructor initializes the "RawValue" with "0" for the case
      /// that it shall be incremented/decremented without a value from
      /// the device. 
      /// </summary>
      public EditableParameterBase()
      {
         // Because "0" parses, the step methods work before the first device read; the first step
         // from here is still clamped into the MinValue to MaxValue range.
         RawValue = "0";
      }
   }

   /// <summary>
   /// This is the class which represents groups in the tree view.
   /// As it does only hold some child elements the value may only
   /// return the name.
   /// </summary>
   [Serializable]
   public class ParameterGroup    : ParameterBase
   {
      /// <summary>
      /// Name of this group.
      /// </summary>
      public override string Name
      {
         get;
         set;
      }

      /// <summary>
      /// Path to an icon displayed beside the current entry.
      /// May be empty.
      /// </summary>
      public string IconPath
      {
         get;
         set;
      }

      /// <summary>
      /// Returns the name of this group as group elements
      /// do not have values.
      /// </summary>
      public override string Value
      {
         get { return Name; }
      }
   }
}
