/*
 * Pairs the parameter ids an update reads with the delegate that performs it.
 */
using System.Collections.Generic;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    public class Updater
    {
        public List<string> SourceParameterIds { get; set; }

        public UpdateTargetAction Update;
    }
}
