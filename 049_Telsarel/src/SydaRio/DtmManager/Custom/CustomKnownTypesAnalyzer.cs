/*
 * Walks an object graph before DataContract serialization and collects each runtime type it finds,
 * in discovery order and without duplicates: the root's type, the types of items in enumerable
 * values, generic type arguments, and the values of public DataMember properties that have
 * getters. GetKnownTypes sets up a per-thread visited set, InnerGetKnownTypes recurses through
 * properties and items, and GetGenericTypes and GetKnownTypesForEnumeration feed the same list
 * through AddKnownType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Custom
{
    /// <summary>
    /// Analyzes the correct known-types.
    /// </summary>
    public static class CustomKnownTypesAnalyzer
    {
        /// <summary>
        /// Records, by reference identity, the objects already walked in the current call; being
        /// per thread, it is not shared between calls running on different threads.
        /// </summary>
        [ThreadStatic]
        private static ObjectIDGenerator visitedObjects;

        /// <summary>
        /// Gets the known types for a serialization of an object.
        /// </summary>
        /// <param name="objectToBeSerialized"> The object to be serialized.</param>
        /// <returns>
        /// An enumerable of known types for serialization, or null if there is no custom type.
        /// </returns>
        public static IEnumerable<Type> GetKnownTypes(object objectToBeSerialized)
        {
            var knownTypes = new List<Type>();
            // The previous set is saved and restored in finally, so a nested call on the same
            // thread, such as one made from a property getter during the walk, gets a fresh set
            // and leaves the outer walk's set intact.
            var previousVisited = visitedObjects;
            visitedObjects = new ObjectIDGenerator();
            try
            {
                InnerGetKnownTypes(knownTypes, objectToBeSerialized);
            }
            finally
            {
                visitedObjects = previousVisited;
            }
            return knownTypes.Count > 0 ? knownTypes.ToArray() : null;
        }

        private static void InnerGetKnownTypes(IList<Type> knowTypes, object objectToBeSerialized)
        {
            bool firstTime = true;
            if (visitedObjects != null)
            {
                // GetId sets firstTime to false for an object seen before, which stops cycles such
                // as a parent and child that reference each other.
                visitedObjects.GetId(objectToBeSerialized, out firstTime);
            }
            if (!firstTime)
            {
                return;
            }

            var type = objectToBeSerialized.GetType();
            AddKnownType(knowTypes, type);
            
            if (objectToBeSerialized is IEnumerable)
            {
                GetKnownTypesForEnumeration(knowTypes, (IEnumerable)objectToBeSerialized);
            }

            GetGenericTypes(knowTypes, type);

            // we need to take the properties of the type which are marked with DataMember attribute
            // to serialize only properties which would be serialized
            foreach (var prop in type.GetProperties())
            {
                // Only properties with DataMemberAttribute (inherited attributes included) and a
                // public getter are followed, and null values are skipped because they add no
                // runtime type.
                if (prop.GetCustomAttributes(typeof(DataMemberAttribute), true).Length > 0 && prop.GetGetMethod() != null)
                {
                    var value = prop.GetGetMethod().Invoke(objectToBeSerialized, null);
                    if (value != null)
                    {
                        InnerGetKnownTypes(knowTypes, value);
                    }
                }
            }
        }

        private static void GetGenericTypes(IList<Type> knowTypes, Type type)
        {
            // Example: Dictionary<string, List<int>> adds itself, then string and List<int>, then
            // recurses to add int.
            if (type.IsGenericType)
            {
                AddKnownType(knowTypes, type);
                var genericArguments = type.GetGenericArguments();
                foreach (var genericArgument in genericArguments)
                {
                    AddKnownType(knowTypes, genericArgument);
                    if (genericArgument.IsGenericType)
                    {
                        GetGenericTypes(knowTypes, genericArgument);
                    }
                }
            }
        }

        private static void GetKnownTypesForEnumeration(IList<Type> knowTypes, IEnumerable enumerable)
        {
            var type = enumerable.GetType();
            var forceBreak = false;

            // A string's chars add nothing, and an array whose element type is a value type or
            // sealed can hold only that element type, so items of, for example, int[] or string[]
            // are not visited.
            if (type == typeof(string))
            {
                forceBreak = true;
            }
            else if (!type.IsGenericType && type.HasElementType)
            {
                var elementType = type.GetElementType();
                if (elementType != null)
                {
                    if (elementType.IsValueType || elementType.IsSealed)
                    {
                        forceBreak = true;
                    }
                }
            }

            if (forceBreak)
            {
                return;
            }

            foreach (var item in enumerable)
            {
                if (item != null)
                {
                    // Each non-null item's runtime type is added, which catches subclasses stored
                    // in a collection declared with a base element type, and then the item itself
                    // is walked.
                    var itemType = item.GetType();

                    AddKnownType(knowTypes, itemType);
                    InnerGetKnownTypes(knowTypes, item);
                }
            }
        }

        private static void AddKnownType(IList<Type> knowTypes, Type type)
        {
            // The linear Contains check keeps first-discovery order and rejects duplicates.
            if (!IsKnownType(knowTypes, type))
            {
                knowTypes.Add(type);
            }
        }

        private static bool IsKnownType(IList<Type> knowTypes, Type type)
        {
            return knowTypes.Contains(type);
        }
    }
}
