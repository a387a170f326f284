using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;


namespace SydaRio.DtmManager.Utils {
  /// <summary>
  /// Walks an object graph by reflection and collects every runtime type a DataContractSerializer
  /// must know to write it.
  /// </summary>
  internal static class KnownTypesAnalyzer {
    [ThreadStatic]
    private static ObjectIDGenerator visitedObjects;

    #region Methods

    /// <summary>
    /// Returns null rather than an empty list when nothing was found; the root object's own type is
    /// always added, so a non-null object always gives at least one type.
    /// </summary>
    public static IEnumerable<Type> GetKnownTypes(object objectToBeSerialized) {
      var knowTypes = new List<Type>();
      ObjectIDGenerator previousVisitedObjects = visitedObjects;
      visitedObjects = new ObjectIDGenerator();
      try {
        InnerGetKnownTypes(knowTypes, objectToBeSerialized);
      } finally {
        visitedObjects = previousVisitedObjects;
      }
      return knowTypes.Count > 0 ? knowTypes.ToArray() : null;

    }

    private static void InnerGetKnownTypes(IList<Type> knowTypes, object objectToBeSerialized) {
      Type objectToBeSerializedType = objectToBeSerialized.GetType();

      AddKnownType(knowTypes, objectToBeSerializedType);

      // An object already walked is not walked again, so cycles in the graph end here.
      bool firstTime = true;
      if (visitedObjects != null) {
        visitedObjects.GetId(objectToBeSerialized, out firstTime);
      }
      if (!firstTime) {
        return;
      }

      // Collections are scanned item by item because items may be subtypes of the declared element
      // type.
      if (objectToBeSerialized is IEnumerable) {
        // Enumerations
        GetKnownTypesForEnumeration(knowTypes, (IEnumerable)objectToBeSerialized);
      }

      GetGenericTypes(knowTypes, objectToBeSerializedType);

      // other properties
      PropertyInfo[] propInfos = objectToBeSerializedType.GetProperties();
      foreach (PropertyInfo propInfo in propInfos) {
        // Only properties marked DataMember and with a public getter are followed, since only those are serialized.
        if (propInfo.GetGetMethod() != null && ((DataMemberAttribute[])propInfo.GetCustomAttributes(typeof(DataMemberAttribute), true)).Length > 0) {
          // The getter is called for real, so any side effects or exceptions in a getter happen
          // here as well.
          object value = propInfo.GetGetMethod().Invoke(objectToBeSerialized, null);

          // A null member adds no type, because its runtime type cannot be known.
          if (value != null) {
            // known type is needed
            InnerGetKnownTypes(knowTypes, value);
          }
        }
      }
    }

    /// <summary>
    /// Adds a generic type and its type arguments, going down nested generics; for example a
    /// Dictionary of string to List of int adds the dictionary, string, the list and int.
    /// </summary>
    private static void GetGenericTypes(IList<Type> knowTypes, Type type) {
      if (type.IsGenericType) {
        AddKnownType(knowTypes, type);
        Type[] genericArgs = type.GetGenericArguments();
        foreach (Type arg in genericArgs) {
          AddKnownType(knowTypes, arg);
          if (arg.IsGenericType) {
            GetGenericTypes(knowTypes, arg);
          }
        }
      }
    }

    private static void GetKnownTypesForEnumeration(IList<Type> knowTypes, IEnumerable enumerable) {
      Type enumerationType = enumerable.GetType();
      // Set when every item's type is already fixed by the collection type, so walking the items
      // would find nothing new.
      bool canNeglectIterationOverEnumerationItems = false;
      // due to specialties of .NET: sometimes arrays, e.g. byte-arrays with this reflection-method are not identified
      // as arrays. Because of this, they are not taken into account; so it is necessary to check the array behavior on other ways
      if (enumerationType == typeof(string)) {
        canNeglectIterationOverEnumerationItems = true;
      } else if (!enumerationType.IsGenericType && enumerationType.HasElementType) {
        Type elementType = enumerationType.GetElementType();
        if (elementType != null) {
          // Value and sealed element types cannot have subtypes, so the array's element type is
          // enough.
          if (elementType.IsValueType || elementType.IsSealed) {
            canNeglectIterationOverEnumerationItems = true;
          }
        }
      }

      // Optimization: a list of value types (int, ulong, ...) is sufficient, we can neglect that we have to iterate over all items, 
      // because if the enumeration contains value types, so all these types are contained
      if (canNeglectIterationOverEnumerationItems) {
        return;
      }

      // Iteration over Enumeration items is reqired due to an enumeration can implement interface IEnumeration<T> whereby the items can have
      // different types of a common base type
      foreach (object item in enumerable) {
        if (item != null) {
          Type type = item.GetType();

          // Every item has its members scanned, since items of one type may hold different
          // subtypes; objects already walked end at the visited check.
          AddKnownType(knowTypes, type);
          InnerGetKnownTypes(knowTypes, item);
        }
      }
    }

    private static void AddKnownType(IList<Type> knowTypes, Type type) {
      if (!IsKnownType(knowTypes, type)) {
        knowTypes.Add(type);
      }
    }

    private static bool IsKnownType(IList<Type> knowTypes, Type type) {
      return knowTypes.Contains(type);
    }

    #endregion
  }
}
