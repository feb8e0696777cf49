using System;
using System.Xml.Serialization;
using System.Windows;

namespace KwlInbetriebnahme.Model
{
   /// <summary>
   /// This is the base class for actions which may be executed.
   /// </summary>
   [Serializable]
   public class ParameterAction
   {
      /// <summary>
      /// ID of Parameter used for this action
      /// </summary>
      public string ParaId { get; set; }

      /// <summary>
      /// SubID of Parameter used for this action
      /// </summary>
      public string SubId { get; set; }

      /// <summary>
      /// Value which is written during this action
      /// </summary>
      public string Value { get; set; }
   }

   /// <summary>
   /// This is the base class for action conclusions that should be carried out prior to the following action.
   /// </summary>
   [Serializable]
   public class ParameterCheck : ParameterAction
   {
   }
}
