/*
 * Adds a typed default, an optional minimum and maximum, and a parameter type derived from T to
 * the base parameter definition.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    public class ValueParameterDefinition<T> : ParameterDefinition
    {
        private T _maxValue;
        private T _minValue;

        public T DefaultValue { get; set; }

        public T MaxValue
        {
            get { return this._maxValue; }
            set
            {
                // Any assignment marks the bound as defined, even assigning default(T), so an
                // explicit 0 differs from an unset bound.
                this.MaxValueIsDefined = true;
                this._maxValue = value;
            }
        }

        public T MinValue
        {
            get { return this._minValue; }
            set
            {
                this.MinValueIsDefined = true;
                this._minValue = value;
            }
        }

        public bool MinValueIsDefined { get; private set; }
        public bool MaxValueIsDefined { get; private set; }

        public override ParameterType ParameterType
        {
            // Derived from T, not from any value; ValueParameterDefinition<int> gives Int, and
            // EnumParameterDefinition overrides this so its entry type is never looked up.
            get { return DetermineParameterType<T>(); }
        }

        private static ParameterType DetermineParameterType<TInner>()
        {
            var type = typeof(TInner);

            return LookUpTables.TypeMappings[type];
        }
    }
}
