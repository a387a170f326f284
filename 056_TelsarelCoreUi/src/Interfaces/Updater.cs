using System;
using System.Collections.Generic;
using System.Linq;

namespace Telsarel.Core.Ui.Interfaces
{
    /// <summary>
    /// Turns the values of its source parameters into what a display element shows: Update hands
    /// the values (by parameter id) and the element's view model to the update function and returns
    /// its result.
    /// </summary>
    public class Updater
    {
        private readonly Func<IDictionary<string, string>, object, object> _update;

        public Updater(IEnumerable<string> sourceParameterIds, Func<IDictionary<string, string>, object, object> update)
        {
            SourceParameterIds = sourceParameterIds.ToList();
            _update = update;
        }

        public IList<string> SourceParameterIds { get; }

        public object Update(IDictionary<string, string> values, object target)
        {
            return _update(values, target);
        }
    }
}
