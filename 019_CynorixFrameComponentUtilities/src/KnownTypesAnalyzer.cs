/*
 * Walks an object graph by reflection and collects the types a DataContractSerializer would need
 * as known types, keeping each only if it carries DataContractAttribute. Candidates are runtime
 * types that differ from the declared type where they are stored, generic types with their type
 * arguments, and collection item types. GetKnownTypes resets the shared list and visited-object
 * tracker, then InnerGetKnownTypes fans out to enumeration items, generic arguments and
 * data-member property values, all feeding AddKnownType. Because the list and tracker are instance
 * fields, one instance serves one walk at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Cynorix.FrameComponent.Utilities
{
    public class KnownTypesAnalyzer
    {
        #region Constructors

        public KnownTypesAnalyzer( )
        {
            this._knownTypes = new List<Type>();
        }

        #endregion

        #region Methods

        public ReadOnlyCollection<Type> GetKnownTypes( object objectToBeSerialized )
        {
            this._knownTypes.Clear( );
            this._visited = new ObjectIDGenerator( );

            this.InnerGetKnownTypes( objectToBeSerialized, objectToBeSerialized.GetType() );

            // An empty result comes back as null, not an empty collection. The read-only wrapper
            // views the same list, so the next call's Clear also empties a collection returned
            // earlier.
            return this._knownTypes.Count > 0 ? this._knownTypes.AsReadOnly() : null;
        }

        private void InnerGetKnownTypes( object objectToBeSerialized, Type declaredType )
        {
            Type type = objectToBeSerialized.GetType();
            // The type is recorded before the visited check, so an object reached again through
            // another member still offers its runtime type; AddKnownType drops the duplicate.
            if ( type != declaredType )
                this.AddKnownType( type );

            bool firstTime;
            // ObjectIDGenerator tracks objects by reference, so cycles and shared references are
            // walked only once and the recursion ends.
            this._visited.GetId( objectToBeSerialized, out firstTime );
            if ( !firstTime )
                return;

            IEnumerable enumerable = objectToBeSerialized as IEnumerable;
            if ( enumerable != null )
                this.GetKnownTypesForEnumeration( enumerable );

            this.GetGenericTypes( type );

            this.GetDataMemberTypes( objectToBeSerialized );
        }

        private void GetDataMemberTypes( object objectToBeSerialized )
        {
            PropertyInfo[] properties = objectToBeSerialized.GetType().GetProperties();

            foreach ( PropertyInfo property in properties )
            {
                object[] attributes = property.GetCustomAttributes( typeof( DataMemberAttribute ), true );
                bool IsValidType = Attribute.IsDefined( property.PropertyType, typeof( DataContractAttribute ), true );
                bool HasTypeArgument = RecursiveHasDataContractTypeArgument( property.PropertyType );
                // A property is followed when it is marked DataMember, when its type is a data
                // contract, or when a generic argument at any depth is one, such as List<List<T>>
                // with T a data contract.
                if ( ( attributes.Length > 0 ) || IsValidType || HasTypeArgument )
                {
                    MethodInfo getter = property.GetGetMethod();
                    // Properties without a public getter return null here and are skipped;
                    // indexers are skipped by the parameter check.
                    if ( getter != null && !getter.IsStatic && getter.GetParameters().Length == 0 )
                    {
                        try
                        {
                            // Getter exceptions are swallowed so one failing property does not
                            // stop the walk. The value is then checked against the property's
                            // declared type, not the runtime type.
                            object value = getter.Invoke( objectToBeSerialized, null );
                            if ( value != null )
                                this.InnerGetKnownTypes( value, property.PropertyType );
                        }
                        catch ( Exception )
                        {
                        }
                    }
                }
            }
        }

        private static bool RecursiveHasDataContractTypeArgument( Type propertyType )
        {
            if ( propertyType.IsGenericType )
            {
                Type[] typeArguments = propertyType.GetGenericArguments();
                foreach ( Type type in typeArguments )
                {
                    if ( type.GetCustomAttributes( typeof( DataContractAttribute ), true ).Length > 0 )
                        return true;
                    
                    if ( RecursiveHasDataContractTypeArgument( type ) )
                        return true;
                }
            }

            return false;
        }

        private void GetGenericTypes( Type type )
        {
            if ( type.IsGenericType )
            {
                this.AddKnownType( type );

                Type[] typeArguments = type.GetGenericArguments();
                foreach ( Type argument in typeArguments )
                {
                    this.AddKnownType( argument );
                    // Nested generic arguments are expanded recursively, so Dictionary<string,
                    // List<T>> offers the dictionary, string, List<T> and T to AddKnownType.
                    if ( argument.IsGenericType )
                        this.GetGenericTypes( argument );
                }
            }
        }

        private void GetKnownTypesForEnumeration( IEnumerable enumerable )
        {
            Type type = enumerable.GetType();

            bool CheckTypes = false;
            if ( type == typeof( string ) )
            {
                CheckTypes = true;
            }
            else if ( !type.IsGenericType && type.HasElementType )
            {
                Type elementType = type.GetElementType( );
                // Strings, and non-generic arrays whose element type is a value type or sealed,
                // are skipped: every item must then be exactly the element type, so it cannot add
                // a new known type.
                if ( ( elementType != null ) && ( elementType.IsValueType || elementType.IsSealed ) )
                    CheckTypes = true;
            }

            if ( CheckTypes )
                return;

            foreach ( object item in enumerable )
            {
                if ( item != null )
                {
                    Type itemType = item.GetType();
                    this.AddKnownType( itemType );
                    // Passing object as the declared type makes every item's type a candidate
                    // again; the Contains check in AddKnownType keeps the list free of duplicates.
                    this.InnerGetKnownTypes( item, typeof( object ) );
                }
            }
        }

        private void AddKnownType( Type type )
        {
            // Types without DataContractAttribute, including primitives and string, are never
            // added.
            if ( !this._knownTypes.Contains( type ) && Attribute.IsDefined(type, typeof( DataContractAttribute ) ) )
                this._knownTypes.Add( type );
        }

        #endregion

        #region Members

        private readonly List<Type> _knownTypes;

        /// <summary>
        /// This is replaced with a fresh generator at the start of each GetKnownTypes call, so
        /// objects visited in one walk do not affect the next.
        /// </summary>
        private ObjectIDGenerator _visited = new ObjectIDGenerator( );

        #endregion
    }
}
