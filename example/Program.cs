// The start: plays Unity's part. Registers the levels and scenes, loads "Start", runs a second of
// frames, then takes typed commands from standard input to its end (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each input line is echoed after "&gt; " before it runs, so output follows its command; the
    /// loop ends when ReadLine gives null at the end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Do(line);
        }
    }

    /// <summary>
    /// Reset comes first, so a second call starts with no objects, coroutines or pending loads.
    /// LoadScene only queues "Start", which is built in the first of the 30 frames that Run(1f)
    /// runs.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Start");
        Engine.Run(1f);
    }

    public static void Do(string line)
    {
        // Splitting into at most three parts keeps spaces in the value: "Label text Two words"
        // gives object Label, member text and value "Two words".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length == 0) return;
            // "wait 0.5" runs Math.Round(15) = 15 frames; a missing or non-numeric number throws
            // into the catch below.
            if (words[0] == "wait") Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show") Show(line.Trim().Substring(4).Trim());
            else if (words.Length > 1)
            {
                // One frame after each click lets the loads it queued and the objects it activated
                // take effect before the next command.
                Click(words[0], words[1], words.Length > 2 ? words[2] : null);
                Engine.Frame();
            }
            else Console.WriteLine("Use: <object> <member> [value], wait <seconds> or show [text]");
        }
        catch (Exception e)
        {
            Console.WriteLine("Error: " + e.Message);
        }
    }

    /// <summary>
    /// Components are tried in the order they were added, Transform first. On each one a public
    /// method wins over a field and a field over a property, and the first match ends the search.
    /// </summary>
    static void Click(string objectName, string member, string value)
    {
        GameObject go = Engine.Find(objectName) ?? throw new ArgumentException("No object " + objectName);
        const BindingFlags Public = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        foreach (Component c in go.GetComponents<Component>())
        {
            Type type = c.GetType();
            if (type.GetMethod(member, Public) is MethodInfo method)
            {
                Button button = go.GetComponent<Button>();
                // Only method calls are refused on an inactive object or a non-interactable
                // Button. An object without a Button passes, and fields and properties are never
                // checked.
                if (!go.activeInHierarchy || button && !button.interactable)
                {
                    Console.WriteLine(objectName + " can't be clicked now");
                    return;
                }
                object[] args = method.GetParameters().Select(p => Parse(value, p.ParameterType)).ToArray();
                method.Invoke(method.IsStatic ? null : c, BindingFlags.DoNotWrapExceptions, null, args, null);
                return;
            }
            if (type.GetField(member, Public) is FieldInfo field)
            {
                if (value != null) field.SetValue(c, Parse(value, field.FieldType));
                Console.WriteLine(objectName + " " + member + " = " + field.GetValue(c));
                return;
            }
            if (type.GetProperty(member, Public) is PropertyInfo property)
            {
                if (value != null) property.SetValue(c, Parse(value, property.PropertyType));
                Console.WriteLine(objectName + " " + member + " = " + property.GetValue(c));
                return;
            }
        }
        throw new ArgumentException(objectName + " has no " + member);
    }

    /// <summary>
    /// Enums parse by member name and anything else through Convert with the invariant culture, so
    /// "1.5" becomes 1.5 for a float.
    /// </summary>
    static object Parse(string value, Type type)
    {
        if (value == null) throw new ArgumentException("A value is needed");
        return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static void Show(string text)
    {
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t; t = t.parent) path = t.gameObject.name + "/" + path;
            if (!path.Contains(text)) continue;
            Text label = go.GetComponent<Text>();
            Console.WriteLine(label ? path + ": " + label.text : path);
        }
    }
}
