using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SydaRio.DtmManager;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Some generic extension methods.
    /// </summary>
    public static partial class CommonExtensionMethods
    {
        private const ushort ValueAttributeId = 14;

        public static string ToYesNoString(this bool value)
        {
            return value ? UserInterfaceLabels.ScreenText_YesLabel : UserInterfaceLabels.ScreenText_NoLabel;
        }

        public static bool EqualTo(this float f1, float f2)
        {
            // float.Epsilon is the smallest positive float, so this is true only when the
            // difference is essentially zero, not a tolerance.
            return Math.Abs(f1 - f2) < float.Epsilon;
        }

        /// <summary>
        /// Tells you if a value is equal to the other by fiure out how equality should be expressed using reflection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        public static bool EqualTo<T>(this T val1, T val2)
        {
            // Throws NullReferenceException when val1 is null; value types use their own Equals.
            if (val1.GetType().IsValueType)
            {
                return val1.Equals(val2);
            }

            // Reference types are equal when all instance fields, public and non-public, are equal
            // by object.Equals; nested objects compare by their own Equals.
            return !val1.DetailedCompare(val2).Any();
        }

        /// <summary>
        /// Enhancement of the above with detailed information relating to the difference
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="val1"></param>
        /// <param name="val2"></param>
        /// <returns></returns>
        public static List<Variance> DetailedCompare<T>(this T val1, T val2)
        {
            var variances = new List<Variance>();
            // Only fields declared on val1's runtime type and its bases are read; a val2 of an
            // unrelated type makes GetValue throw.
            foreach (FieldInfo fi in GetAllInstanceFields(val1.GetType()))
            {
                var v = new Variance();
                v.Prop = fi.Name;
                v.ValA = fi.GetValue(val1);
                v.ValB = fi.GetValue(val2);

                if (!Equals(v.ValA, v.ValB))
                {
                    variances.Add(v);
                }
            }
            return variances;
        }

        private static IEnumerable<FieldInfo> GetAllInstanceFields(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                foreach (FieldInfo fi in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return fi;
                }
            }
        }
    }

    public class Variance
    {
        public string Prop { get; set; }
        public object ValA { get; set; }
        public object ValB { get; set; }
    }
}
