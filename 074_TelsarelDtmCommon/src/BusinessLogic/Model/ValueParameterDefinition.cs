/*
 * Holds a typed parameter definition: a default value plus an optional minimum and maximum. The
 * setters of MinValue and MaxValue also raise MinValueIsDefined and MaxValueIsDefined, so callers
 * can tell an assigned bound from default(T). ParameterType is looked up from T in
 * LookUpTables.TypeMappings on every read.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
   using System;

   public class ValueParameterDefinition<T> : ParameterDefinition
   {
      private T _maxValue;
      private T _minValue;

      public T DefaultValue { get; set; }

      public T MaxValue
      {
         get
         {
            return _maxValue;
         }
         set
         {
            // The flag is set even when the assigned value is default(T), and it is never cleared
            // again.
            MaxValueIsDefined = true;
            _maxValue = value;
         }
      }

      public bool MaxValueIsDefined { get; private set; }

      public T MinValue
      {
         get
         {
            return _minValue;
         }
         set
         {
            MinValueIsDefined = true;
            _minValue = value;
         }
      }

      public bool MinValueIsDefined { get; private set; }

      public override ParameterType ParameterType
      {
         get
         {
            return DetermineParameterType<T>();
         }
      }

      private static ParameterType DetermineParameterType<TInner>()
      {
         Type type = typeof(TInner);
         return LookUpTables.TypeMappings[type];
      }
   }
}
