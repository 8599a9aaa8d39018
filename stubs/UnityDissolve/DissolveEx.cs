// Replacement for the UnityDissolve library: binds fields marked [Component] to the components of
// the object itself or of the child at the given path.
using System;
using System.Reflection;
using UnityEngine;

namespace UnityDissolve
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ComponentAttribute : Attribute
    {
        public string path;

        public ComponentAttribute(string path = null)
        {
            this.path = path;
        }
    }

    // In Unity these references are bound in the editor and saved with the scene.
    [AttributeUsage(AttributeTargets.Class)]
    public class DissolveInEditorAttribute : Attribute
    {
    }

    public static class DissolveEx
    {
        // A field whose path leads nowhere is left as it was.
        public static void Dissolve(Component component)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var attribute = field.GetCustomAttribute<ComponentAttribute>();
                if (attribute == null) continue;
                var holder = attribute.path == null ? component.transform : component.transform.Find(attribute.path);
                if (holder != null) field.SetValue(component, holder.GetComponent(field.FieldType));
            }
        }
    }
}
