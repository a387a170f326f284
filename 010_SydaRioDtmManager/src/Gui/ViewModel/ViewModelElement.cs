using System;
using System.Collections;
using System.ComponentModel;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    /// <summary>
    /// Represents an element to be used by the view model.
    /// </summary>
    public abstract class ViewModelElement : INotifyPropertyChanged, INotifyPropertyChanging
    {
        private ViewModelElement _parent;

        /// <summary>
        /// Raised after a property has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a property has been changed.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Gets the parent element in the view model tree that this element is registered as a part of.
        /// </summary>
        public ViewModelElement Parent 
        {
            get
            {
                return this._parent;
            }

            // Raises changing and changed events on every assignment, even when the parent stays
            // the same.
            internal set
            {
                this.InvokePropertyChanging(PropertyNames.Parent);
                this.OnPropertyChanging(PropertyNames.Parent);
                this._parent = value;
                this.InvokePropertyChanged(PropertyNames.Parent);
                this.OnPropertyChanged(PropertyNames.Parent);
            }
        }

        /// <summary>
        /// Compares two IList lists to determine if they are equal 
        /// The inference is that the item at index A of the left list is equal to the item at index A of the right list
        /// </summary>
        /// <param name="left">The left list to check.</param>
        /// <param name="right">The right list to check.</param>
        /// <returns>Whether the lists are equal.</returns>
        public static bool CompareLists(IList left, IList right)
        {
            // The same reference, including both null, is equal. Exactly one null is not equal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if ((left == null) || (right == null))
            {
                return false;
            }

            if (left.Count != right.Count)
            {
                return false;
            }

            for (int i = 0; i < left.Count; ++i)
            {
                object leftItem = left[i];
                object rightItem = right[i];

                // Items are compared with object.Equals. Nested lists are compared by their own
                // Equals, not element by element.
                if (!object.Equals(leftItem, rightItem))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Raises <see cref="ViewModelElement.PropertyChanged"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property changed.</param>
        protected void InvokePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises <see cref="ViewModelElement.PropertyChanging"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        protected void InvokePropertyChanging(string propertyName)
        {
            PropertyChangingEventHandler handler = this.PropertyChanging;
            if (handler != null)
            {
                handler(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A method to be overloaded by inherited classes that wish to implement custom behavior
        /// on a property being changed
        /// </summary>
        /// <param name="propertyName">The name of the property being changed</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// A method to be overloaded by inherited classes that wish to implement custom behavior
        /// on a property being changed
        /// </summary>
        /// <param name="propertyName">The name of the property being changed</param>
        protected virtual void OnPropertyChanging(string propertyName)
        {
        }

        /// <summary>
        /// A method to be used to set a property so that notification of the change is carried
        /// out correctly on the different parts of the view-model structure
        /// </summary>
        /// <typeparam name="TPropertyType">The type of the property to set</typeparam>
        /// <param name="backingField">The corresponding backing field</param>
        /// <param name="newValue">The new value to set the property to</param>
        /// <param name="propertyName">The name of the property being set</param>
        protected void SetProperty<TPropertyType>(ref TPropertyType backingField, TPropertyType newValue, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // When the values are equal, no events are raised and parents are left untouched.
            if (AreEqual(backingField, newValue))
            {
                return;
            }

            this.SetPropertyInternal(ref backingField, newValue, propertyName);
        }

        /// <summary>
        /// Determines whether two values are equal taking into account special cases for reference types and lists
        /// </summary>
        /// <typeparam name="T">The type of the two values to compare</typeparam>
        /// <param name="value1">The first value to compare</param>
        /// <param name="value2">The second value to compare</param>
        /// <returns>Whether the two values are equal</returns>
        protected static bool AreEqual<T>(T value1, T value2)
        {
            // For reference types, two nulls are equal, and lists are compared element by element.
            // A new list holding the same items therefore counts as unchanged and raises no
            // notification.
            if (!typeof(T).IsValueType)
            {
                if ((value1 == null) && (value2 == null))
                {
                    return true;
                }

                if ((typeof(IList).IsAssignableFrom(typeof(T))) &&
                    (CompareLists(value1 as IList, value2 as IList))) 
                {
                    return true;
                }
            }

            if (object.Equals(value1, value2))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Sets the parent of the view model element, or of the view model elements in the list,
        /// held by a property's backing field.
        /// </summary>
        /// <typeparam name="TPropertyType">The type of the property</typeparam>
        /// <param name="backingField">The property's backing field</param>
        /// <param name="parent">The parent to set</param>
        private static void SetParent<TPropertyType>(TPropertyType backingField, ViewModelElement parent)
        {
            // The test uses the declared property type. An element stored in a property declared
            // as object is not reparented.
            if (typeof(ViewModelElement).IsAssignableFrom(typeof(TPropertyType)))
            {
                ViewModelElement element = backingField as ViewModelElement;
                if (element != null)
                {
                    element.Parent = parent;
                }
            }
            else if(typeof(IList).IsAssignableFrom(typeof(TPropertyType)))
            {
                IList list = backingField as IList;
                if (list != null)
                {
                    // Only the list's items get the parent. The list itself and any nested lists
                    // are not walked.
                    foreach (object element in list)
                    {
                        if ((element != null) && (typeof(ViewModelElement).IsAssignableFrom(element.GetType())))
                            {
                            ViewModelElement viewModelElement = element as ViewModelElement;
                            
                                if (viewModelElement != null)
                                {
                                viewModelElement.Parent = parent;
                            }
                        }
                    }
                }
            }
        }

        private void SetPropertyInternal<TPropertyType>(ref TPropertyType backingField, TPropertyType newValue, string propertyName)
        {
            // Subclass hooks run after external handlers on changing and before them on changed.
            this.InvokePropertyChanging(propertyName);
            this.OnPropertyChanging(propertyName);

            // The old value is detached before the new one is attached, so an element present in
            // both the old and the new list ends up with this element as parent.
            SetParent(backingField, null);
            backingField = newValue;
            SetParent(backingField, this);

            this.OnPropertyChanged(propertyName);
            this.InvokePropertyChanged(propertyName);
        }

        /// <summary>
        /// Names of the properties of this class.
        /// <remarks>
        /// These constants are useful when handling the PropertyChanged and PropertyChanging events or when using Reflection.
        /// </remarks>
        /// </summary>
        public static class PropertyNames
        {
            /// <summary>
            /// Property name for Parent.
            /// </summary>
            public const string Parent = "Parent";
        }
    }
}
