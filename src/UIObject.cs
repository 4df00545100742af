using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Names the data class (targetName) that a window prefab's GameObject carries. AddAndCreateConnection
/// adds that data class and connects its widget fields to the prefab: each field gets the child of
/// the same name below the GameObject (a GameObject field the child itself, a Transform or other
/// component field that child's component). A list or array field gets the children of the child
/// of its name, in order; a field of a [Serializable] project class gets a new instance whose own
/// fields are connected below the child of its name. Every other component of the game's own
/// classes in the prefab has its fields connected the same way below its own GameObject, and an
/// empty GameObject or component field of any other component (such as UITable.itemTemplate) gets
/// the child of its name below that component when there is one (a component field, such as
/// UIScrollView.horizontalScrollBar, else below the component's parent; a GameObject field, such
/// as a row template, else beside the component). A list or array child named
/// in angle brackets (<tab3>) only holds its element: its first child is the element. A child that
/// serves several fields (two components of one GameObject, such as a table and the UICenterOnChild
/// that centres its rows) is named with their names joined by '|' (vipPlatesTable|vipPlatesCenter),
/// and each of them finds it. A node that the code also finds by another name (a row's "Label")
/// carries a UIObject naming the field it serves (UIObject(targetName=goodNumLbl)). Other fields
/// keep the values the prefab gives them. A field of a nested project class with no child of its
/// name takes the nearest node of its name above (a container that several share, as dialogs
/// share the one that closes them all). A list or array field with no child of its name gets the
/// nodes below named name.0, name.1, ... (elements that sit under different parents).
/// </summary>
public class UIObject : MonoBehaviour
{
    /// <summary>
    /// Name of the data class this connection is for.
    /// </summary>
    public string targetName;

    // Unity stops serializing nested classes at this depth, so the connection does too.
    private const int MaxDepth = 10;

    /// <summary>
    /// Adds T to obj (or takes the T it already carries) and connects T's widget fields to obj's
    /// children, or to uiObject's when the caller picked the UIObject on obj that names T.
    /// </summary>
    public static T AddAndCreateConnection<T>(GameObject obj, UIObject uiObject = null) where T : Component
    {
        if (obj == null)
        {
            return null;
        }
        T data = obj.GetComponent<T>();
        if (data == null)
        {
            data = obj.AddComponent<T>();
        }
        if (uiObject != null)
        {
            uiObject.CreateConnection(data);
        }
        else
        {
            Connect(data, obj.transform, 0);
            ConnectOthers(obj.transform, data);
        }
        return data;
    }

    /// <summary>
    /// Connects the widget fields of data to the children of this UIObject's GameObject, and the
    /// other components below it as AddAndCreateConnection does.
    /// </summary>
    public void CreateConnection(Component data)
    {
        Connect(data, transform, 0);
        ConnectOthers(transform, data);
    }

    private static void Connect(object target, Transform root, int depth)
    {
        if (depth >= MaxDepth)
        {
            return;
        }
        FieldInfo[] fields = target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo field = fields[i];
            if (field.IsNotSerialized || field.IsInitOnly)
            {
                continue;
            }
            Type type = field.FieldType;
            if (IsWidget(type))
            {
                Transform child = FindChild(root, field.Name);
                if (child == null && depth > 0)
                {
                    child = Enclosing(root, field.Name);
                }
                if (child != null)
                {
                    field.SetValue(target, Widget(child, type));
                }
            }
            else if (type.IsArray && IsElement(type.GetElementType()))
            {
                Type elementType = type.GetElementType();
                List<object> items = Elements(root, field.Name, elementType, depth);
                Array array = Array.CreateInstance(elementType, items.Count);
                for (int j = 0; j < items.Count; j++)
                {
                    array.SetValue(items[j], j);
                }
                field.SetValue(target, array);
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsElement(type.GetGenericArguments()[0]))
            {
                List<object> items = Elements(root, field.Name, type.GetGenericArguments()[0], depth);
                IList list = (IList)Activator.CreateInstance(type);
                for (int j = 0; j < items.Count; j++)
                {
                    list.Add(items[j]);
                }
                field.SetValue(target, list);
            }
            else if (IsProjectClass(type))
            {
                object value = field.GetValue(target);
                if (value == null)
                {
                    value = Activator.CreateInstance(type);
                    field.SetValue(target, value);
                }
                Transform child = FindChild(root, field.Name);
                Connect(value, child != null ? child : root, depth + 1);
            }
        }
    }

    /// <summary>
    /// Connects the components in the tree below root (root included) other than data: those of
    /// the game's own classes fully, the others in their empty widget fields only.
    /// </summary>
    private static void ConnectOthers(Transform root, Component data)
    {
        Component[] components = root.GetComponents<Component>();
        for (int i = 0; i < components.Length; i++)
        {
            Component component = components[i];
            if (component == null || component == data || component is Transform || component is UIObject)
            {
                continue;
            }
            if (component.GetType().Assembly == typeof(UIObject).Assembly)
            {
                Connect(component, root, 0);
            }
            else
            {
                ConnectEmptyWidgets(component, root);
            }
        }
        for (int i = 0; i < root.childCount; i++)
        {
            ConnectOthers(root.GetChild(i), data);
        }
    }

    /// <summary>
    /// Gives each empty public GameObject or component field of component the child of its name
    /// below root, else root's sibling of that name, when there is one.
    /// </summary>
    private static void ConnectEmptyWidgets(Component component, Transform root)
    {
        FieldInfo[] fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo field = fields[i];
            if (field.IsNotSerialized || field.IsInitOnly || !IsWidget(field.FieldType))
            {
                continue;
            }
            object value = field.GetValue(component);
            if (value != null && !(value is UnityEngine.Object && (UnityEngine.Object)value == null))
            {
                continue;
            }
            Transform child = FindChild(root, field.Name);
            if (child == null && root.parent != null)
            {
                // A row template beside its table, which the table's own rows may not hold.
                child = field.FieldType != typeof(GameObject) ? FindChild(root.parent, field.Name) : root.parent.FindChild(field.Name);
            }
            if (child != null)
            {
                object widget = Widget(child, field.FieldType);
                if (widget != null)
                {
                    field.SetValue(component, widget);
                }
            }
        }
    }

    /// <summary>
    /// The children of the child named name, each as an element of type elementType; none when
    /// there is no such child.
    /// </summary>
    private static List<object> Elements(Transform root, string name, Type elementType, int depth)
    {
        List<object> items = new List<object>();
        List<Transform> children = new List<Transform>();
        Transform container = FindChild(root, name);
        if (container == null)
        {
            for (Transform element = FindChild(root, name + ".0"); element != null; element = FindChild(root, name + "." + children.Count))
            {
                children.Add(element);
            }
        }
        for (int i = 0; container != null && i < container.childCount; i++)
        {
            Transform child = container.GetChild(i);
            if (child.name.StartsWith("<") && child.name.EndsWith(">") && child.childCount > 0)
            {
                child = child.GetChild(0);
            }
            children.Add(child);
        }
        foreach (Transform child in children)
        {
            if (IsWidget(elementType))
            {
                items.Add(Widget(child, elementType));
            }
            else
            {
                object value = Activator.CreateInstance(elementType);
                Connect(value, child, depth + 1);
                items.Add(value);
            }
        }
        return items;
    }

    private static object Widget(Transform child, Type type)
    {
        if (type == typeof(GameObject))
        {
            return child.gameObject;
        }
        if (type == typeof(Transform))
        {
            return child;
        }
        Component component = child.GetComponent(type);
        if (component != null && component.GetType().Assembly == typeof(UIObject).Assembly)
        {
            // A component of the game's own classes has its widgets set in the prefab as well.
            Connect(component, child, 0);
        }
        return component;
    }

    private static bool IsWidget(Type type)
    {
        return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
    }

    private static bool IsElement(Type type)
    {
        return IsWidget(type) || IsProjectClass(type);
    }

    /// <summary>
    /// A [Serializable] class of the game's own code (not a Unity object), as Unity serializes.
    /// </summary>
    private static bool IsProjectClass(Type type)
    {
        return type.IsClass && type.IsSerializable && type.Assembly == typeof(UIObject).Assembly
            && !typeof(UnityEngine.Object).IsAssignableFrom(type)
            && !typeof(Delegate).IsAssignableFrom(type)
            && type.GetConstructor(Type.EmptyTypes) != null;
    }

    /// <summary>
    /// The nearest node above root with the given name, or null.
    /// </summary>
    private static Transform Enclosing(Transform root, string name)
    {
        for (Transform t = root.parent; t != null; t = t.parent)
        {
            if (t.name == name)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// First descendant of root (root itself excluded) with the given name, or with it among the
    /// '|'-joined names of one that serves several fields, or whose UIObject names it (a node the
    /// code also finds by its own name, as a comment row's "Label"), depth first.
    /// </summary>
    private static Transform FindChild(Transform root, string name)
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            UIObject named = child.GetComponent<UIObject>();
            if (child.name == name || (child.name.IndexOf('|') >= 0 && Array.IndexOf(child.name.Split('|'), name) >= 0)
                || (named != null && named.targetName == name))
            {
                return child;
            }
            Transform found = FindChild(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}

/// <summary>
/// AddAndCreateConnection called on the GameObject itself.
/// </summary>
public static class UIObjectExtension
{
    public static T AddAndCreateConnection<T>(this GameObject obj, UIObject uiObject = null) where T : Component
    {
        return UIObject.AddAndCreateConnection<T>(obj, uiObject);
    }
}
