/*
 * Wraps reflection access to one named instance property, public or not, so callers can read,
 * write and create values through a typed handle. CreateNew builds an object of the property's
 * declared type using its parameterless constructor, and then casts it to TProperty.
 */
using System;
using System.Reflection;

namespace BlueprintGame.Utilities {
    public class PropertyInfo<TProperty> {
        private readonly object _parent;
        private readonly PropertyInfo _propertyInfo;

        public PropertyInfo(object parent, string property) {
            _parent = parent;
            // GetProperty returns null for an unknown name, and Get or Set would then throw.
            _propertyInfo = _parent.GetType().GetProperty(property,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public TProperty Get() { return (TProperty) _propertyInfo.GetValue(_parent); }
        public void Set(TProperty property) { _propertyInfo.SetValue(_parent, property); }
        // creates new object
        public TProperty CreateNew() { return (TProperty) Activator.CreateInstance(_propertyInfo.PropertyType); }
    }
}
