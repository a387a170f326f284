/*
 * Walks an object graph and collects the runtime types in it, for a DataContractSerializer
 * known-type list such as the one PersistHelper builds. Each object contributes its own type, the
 * type arguments of a generic type, the elements of a collection and the values of readable public
 * properties marked DataMember. A shared ObjectIDGenerator records objects by reference, so an
 * object reached twice, even through a cycle, is walked once. The list keeps first-seen order
 * without duplicates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Utils
{
	internal static class KnownTypesAnalyzer
	{
		public static IEnumerable<Type> GetKnownTypes(object objectToBeSerialized)
		{
			List<Type> knownTypeList = new List<Type>();
			InnerGetKnownTypes(knownTypeList, new ObjectIDGenerator(), objectToBeSerialized);
			if (knownTypeList.Count > 0)
			{
				return knownTypeList.ToArray();
			}
			return null;
		}

		private static void InnerGetKnownTypes(IList<Type> knowTypes, ObjectIDGenerator visitedObjects, object objectToBeSerialized)
		{
			Type objectType = objectToBeSerialized.GetType();
			AddKnownType(knowTypes, objectType);

			// An object already walked is not walked again, so cycles in the graph end here.
			bool firstTime;
			visitedObjects.GetId(objectToBeSerialized, out firstTime);
			if (!firstTime)
			{
				return;
			}

			if (objectToBeSerialized is IEnumerable)
			{
				GetKnownTypesForEnumeration(knowTypes, visitedObjects, (IEnumerable)objectToBeSerialized);
			}

			// For List<Dictionary<Guid, String>> this adds the list type, Dictionary<Guid,
			// String>, Guid and String.
			GetGenericTypes(knowTypes, objectType);

			foreach (PropertyInfo property in objectType.GetProperties())
			{
				// GetProperties returns only public properties, so DataMember on fields or
				// non-public members is not followed. The getter runs on the live object, and any
				// exception it throws propagates out of GetKnownTypes.
				object[] customAttributes = property.GetCustomAttributes(typeof(DataMemberAttribute), true);
				if (customAttributes.Length > 0 && property.GetGetMethod() != null)
				{
					object valueToAdd = property.GetGetMethod().Invoke(objectToBeSerialized, null);
					if (valueToAdd != null)
					{
						InnerGetKnownTypes(knowTypes, visitedObjects, valueToAdd);
					}
				}
			}
		}

		private static void GetGenericTypes(IList<Type> knowTypes, Type type)
		{
			if (type.IsGenericType)
			{
				AddKnownType(knowTypes, type);
				Type[] typeArguments = type.GetGenericArguments();
				foreach (Type typeArgument in typeArguments)
				{
					AddKnownType(knowTypes, typeArgument);
					if (typeArgument.IsGenericType)
					{
						GetGenericTypes(knowTypes, typeArgument);
					}
				}
			}
		}

		/// <summary>
		/// Strings are not enumerated. Neither are arrays whose element type is a value type or
		/// sealed, such as Int32[] or String[], because every element has the element type.
		/// Object[] and generic collections are walked.
		/// </summary>
		private static void GetKnownTypesForEnumeration(IList<Type> knowTypes, ObjectIDGenerator visitedObjects, IEnumerable enumerable)
		{
			Type type = enumerable.GetType();
			bool skipEnumeration = false;
			if (type == typeof(string))
			{
				skipEnumeration = true;
			}
			else
			{
				if (type.IsGenericType == false && type.HasElementType == true)
				{
					Type elemType = type.GetElementType();
					if (elemType != null)
					{
						if (elemType.IsValueType || elemType.IsSealed == true)
						{
							skipEnumeration = true;
						}
					}
				}
			}
			if (skipEnumeration == true)
			{
				return;
			}

			foreach (object enumObject in enumerable)
			{
				if (enumObject != null)
				{
					Type enumObjectType = enumObject.GetType();
					// An element whose type is already listed is not walked, so only the first
					// element of each new runtime type is recursed into.
					if (!IsKnownType(knowTypes, enumObjectType))
					{
						AddKnownType(knowTypes, enumObjectType);
						InnerGetKnownTypes(knowTypes, visitedObjects, enumObject);
					}
				}
			}
		}

		private static void AddKnownType(IList<Type> knowTypes, Type type)
		{
			if (IsKnownType(knowTypes, type) == false)
			{
				knowTypes.Add(type);
			}
		}

		private static Boolean IsKnownType(IList<Type> knowTypes, Type type)
		{
			return knowTypes.Contains(type);
		}
	}
}
