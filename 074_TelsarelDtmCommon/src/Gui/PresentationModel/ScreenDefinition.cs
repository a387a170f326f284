namespace Telsarel.Dtm.Common.Gui.PresentationModel
{
   using System.Collections.Generic;
   using System.Diagnostics.CodeAnalysis;
   using System.Linq;

   /// <summary>
   ///    Structure where a screen definition for a screen is storedad
   /// </summary>
   public class ScreenDefinition : ScreenGroup 
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="ScreenDefinition"/> class.
      /// </summary>
      /// <param name="screenId">The screen Id.</param>
      /// <param name="screenLabel">The screen label.</param>
      /// /// <see cref="ScreenDefinition"/>
      public ScreenDefinition(string screenId, string screenLabel)
         : base(screenId, screenLabel)
      {
      }

      /// <summary>
      /// Initializes a new screen definition without id and label from its top-level items.
      /// </summary>
      public ScreenDefinition(IEnumerable<ScreenItem> children)
         : base(null, null)
      {
         Children = children;
      }

      /// <summary>
      /// Initializes a new screen without id and label; its groups are set through Children.
      /// </summary>
      public ScreenDefinition()
         : this(null, null)
      {
      }

      /// <summary>
      ///    Gets all parameter Ids that where reflected in the screen (even children that are invisible). 
      /// </summary>
      /// <returns>Collection of parameter Ids</returns>
      [SuppressMessage( "Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Time consuming operation." )]
      public IEnumerable<string> GetContainedParameterIds()
      {
         ICollection<string> result = new List<string>();

         foreach ( var child in this.Children )
         {
            // Visibility is not checked, so hidden items are included too.
            AddContainedParameters( child, result );
         }

         // Distinct is deferred, so duplicates are removed on each enumeration of the returned
         // sequence; the first occurrence keeps its place, e.g. A,B,A yields A,B.
         return result.Distinct();
      }

      /// <summary>
      ///    Recursively adds the ids of the parameters to the list.
      /// </summary>
      /// <param name="screenItem">The parent item that should be checked.</param>
      /// <param name="parameters">Param list.</param>
      private static void AddContainedParameters( ScreenItem screenItem, ICollection<string> parameters )
      {
         // An item with a child list is treated as a container, so its own ParameterId is never
         // collected, even when the list is empty.
         if ( screenItem.Children != null )
         {
            foreach ( var child in screenItem.Children )
            {
               AddContainedParameters( child, parameters );
            }
         }
         else if ( screenItem.ParameterId != null )
         {
            // Items with a null ParameterId are skipped, so display-only leaves add nothing.
            parameters.Add( screenItem.ParameterId );
         }
      }
   }
}
