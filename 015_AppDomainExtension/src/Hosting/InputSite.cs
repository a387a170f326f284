/*
 * Keyboard input site for an HwndSource: it exposes the source as its sink and raises
 * TabbingFinished when tabbing runs past the last stop.
 */
namespace AppDomainExtension.Hosting
{
   using System;
   using System.Windows.Interop;

   internal class InputSite : IKeyboardInputSite
   {
      private readonly HwndSource _hwndSource;
      
      public InputSite(HwndSource hwndSource)
      {
         _hwndSource = hwndSource;
      }

      /// <summary>
      /// Starts with an empty handler, so raising it needs no null check.
      /// </summary>
      public event Action TabbingFinished = () => { };

      public IKeyboardInputSink Sink
      {
         get
         {
            return _hwndSource;
         }
      }

      public bool OnNoMoreTabStops(System.Windows.Input.TraversalRequest request)
      {
         TabbingFinished();
         return true;
      }

      public void Unregister()
      {
      }
   }
}
