/*
 * Interprets the host's typed commands against the running scene. Execute splits a line into words
 * and dispatches it. Touch drives mouse button 0 and runs one engine frame. Click finds a type and
 * method by name, picks a target among the active components and converts the text arguments to
 * parameters before invoking by reflection. Show prints the game, skin, line, chunk and
 * visible-text state. Any command that is not understood prints Usage, and only quit makes Execute
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.Classes.Core.States;
using Assets.Classes.Game;
using Assets.Classes.Game.Sound;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// The typed commands of the start: run, hold, release, tap, click, focus, show, quit.
    /// </summary>
    public static class Commands
    {
        public const string Usage =
            "commands: run S | hold | release | tap | click Type.Method [args] | focus on|off | show | quit";

        /// <summary>
        /// Runs one command line; returns false when the program should end.
        /// </summary>
        public static bool Execute(string line, TextWriter output)
        {
            // Runs of spaces and tabs count as one separator, so "run   2" gives the words "run"
            // and "2".
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                // A blank line does nothing, and the loop keeps reading.
                return true;
            }

            float seconds;
            switch (words[0])
            {
                case "quit":
                    return false;
                case "run":
                    // The invariant culture makes "0.5" parse the same on every locale. A missing
                    // or bad number breaks out of the switch and prints the usage.
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                    {
                        EngineLoop.Run(seconds);
                        return true;
                    }
                    break;
                case "hold":
                    Touch(true);
                    return true;
                case "release":
                    Touch(false);
                    return true;
                case "tap":
                    // A tap is a press frame followed by a release frame, so it advances the game
                    // by two frames.
                    Touch(true);
                    Touch(false);
                    return true;
                case "focus":
                    if (words.Length == 2 && (words[1] == "on" || words[1] == "off"))
                    {
                        EngineLoop.SetFocus(words[1] == "on");
                        return true;
                    }
                    break;
                case "show":
                    Show(output);
                    return true;
                case "click":
                    // A dot is required because Click splits the word at its last dot. For
                    // example, "UIDiamonds.Refresh" gives the type UIDiamonds and the method
                    // Refresh.
                    if (words.Length >= 2 && words[1].Contains('.'))
                    {
                        Click(words[1], words.Skip(2).ToArray(), output);
                        return true;
                    }
                    break;
            }

            // Unknown commands and commands with bad arguments end here and still return true.
            output.WriteLine(Usage);
            return true;
        }

        /// <summary>
        /// Touches or lifts the finger, then runs one frame so the game sees it.
        /// </summary>
        public static void Touch(bool held)
        {
            // Button 0 plays the finger, and the frame run afterwards lets the game read the new
            // button state.
            Input.SetMouseButton(0, held);
            EngineLoop.RunFrame();
        }

        /// <summary>
        /// Calls a public method on the active component of that type, as its button or event
        /// would. When several objects hold the type, a first argument naming one of them picks it.
        /// </summary>
        public static void Click(string typeAndMethod, string[] args, TextWriter output)
        {
            int dot = typeAndMethod.LastIndexOf('.');
            string typeName = typeAndMethod.Substring(0, dot);
            string methodName = typeAndMethod.Substring(dot + 1);

            // Only the assembly that holds Gameplay is searched, and the match is on the simple
            // type name, taking the first type found.
            var type = typeof(Gameplay).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName);
            if (type == null)
            {
                output.WriteLine("no type " + typeName);
                return;
            }

            // All public overloads of that name are kept, both instance and static, and the choice
            // between them is made below.
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.Name == methodName).ToList();
            if (!methods.Any())
            {
                output.WriteLine("no public method " + typeAndMethod);
                return;
            }

            var candidates = FindActive(type);
            object target = candidates.FirstOrDefault();
            // The first argument is tried as an object name only when some overload takes exactly
            // one argument fewer. For example, "click UIDiamonds.Refresh Score" has one argument
            // and Refresh takes none, so an active UIDiamonds on an object named Score becomes the
            // target.
            if (args.Length > 0 && methods.Any(m => ArgCount(m) == args.Length - 1))
            {
                var named = candidates.FirstOrDefault(c => c.gameObject.name == args[0]);
                if (named != null)
                {
                    // The name is consumed, so the overload choice and the conversion see only the
                    // remaining arguments.
                    target = named;
                    args = args.Skip(1).ToArray();
                }
                else if (candidates.Count > 1)
                {
                    // With several candidates and no name match the call stops. With one or no
                    // candidate the word stays a normal argument.
                    output.WriteLine("no " + typeName + " named " + args[0] + "; one of: " +
                                     string.Join(" ", candidates.Select(c => c.gameObject.name)));
                    return;
                }
            }

            // An overload whose argument count matches exactly is preferred; otherwise the one
            // with the fewest parameters is used, and ConvertArgs fills the parameters that have
            // no argument.
            var method = methods.FirstOrDefault(m => ArgCount(m) == args.Length) ??
                         methods.OrderBy(m => m.GetParameters().Length).First();
            if (!method.IsStatic && target == null)
            {
                output.WriteLine("no active " + typeName + " in the scene");
                return;
            }

            try
            {
                // ConvertArgs runs inside the try, so a failed conversion ends up in the second
                // catch.
                method.Invoke(method.IsStatic ? null : target, ConvertArgs(method, args));
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by the called method itself comes wrapped; the inner one is
                // logged so it reads like the game's own error.
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                // Conversion failures, such as a bad enum name or a bad number, and argument
                // mismatches are printed rather than thrown.
                output.WriteLine("cannot call " + typeAndMethod + ": " + e.Message);
            }
        }

        /// <summary>
        /// A pointer event takes two arguments, the screen point x and y.
        /// </summary>
        private static int ArgCount(MethodInfo m)
        {
            // For example, a method taking an int and a PointerEventData counts as three typed
            // arguments.
            return m.GetParameters().Sum(p => typeof(BaseEventData).IsAssignableFrom(p.ParameterType) ? 2 : 1);
        }

        private static object[] ConvertArgs(MethodInfo method, string[] args)
        {
            var parameters = method.GetParameters();
            var values = new object[parameters.Length];
            int next = 0;
            for (int i = 0; i < parameters.Length; i++)
            {
                var p = parameters[i].ParameterType;
                if (typeof(BaseEventData).IsAssignableFrom(p))
                {
                    // Only the position of the event data is set, and the event data is built
                    // without an event system.
                    var data = new PointerEventData(null);
                    // Coordinates that are missing become 0 through Number.
                    data.position = new Vector2(Number(args, next), Number(args, next + 1));
                    values[i] = data;
                    next += 2;
                    continue;
                }

                if (next >= args.Length)
                {
                    // Parameters with no argument left take their declared default, or else
                    // 0/false for value types and null for references.
                    values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : (p.IsValueType ? Activator.CreateInstance(p) : null);
                    continue;
                }

                string a = args[next++];
                // Enum names match case-insensitively. A GameObject is looked up by name, and a
                // Component by the object name among active instances, giving null when none
                // matches. Other types go through Convert.ChangeType, so "1.5" becomes 1.5f for a
                // float.
                if (p == typeof(string)) values[i] = a;
                else if (p.IsEnum) values[i] = Enum.Parse(p, a, true);
                else if (p == typeof(GameObject)) values[i] = GameObject.Find(a);
                else if (typeof(Component).IsAssignableFrom(p)) values[i] = FindActive(p).FirstOrDefault(c => c.gameObject.name == a);
                else values[i] = Convert.ChangeType(a, p, CultureInfo.InvariantCulture);
            }

            return values;
        }

        private static float Number(string[] args, int i)
        {
            // A missing index gives 0, while a malformed number throws, and Click reports the
            // error.
            return i < args.Length ? float.Parse(args[i], CultureInfo.InvariantCulture) : 0f;
        }

        /// <summary>
        /// The generic, parameterless FindObjectsOfType&lt;T&gt;() is fetched once, because the
        /// type is known only at run time.
        /// </summary>
        private static readonly MethodInfo findObjectsOfType = typeof(Object).GetMethods()
            .First(m => m.Name == "FindObjectsOfType" && m.IsGenericMethodDefinition && m.GetParameters().Length == 0);

        /// <summary>
        /// The active components of a type (subclasses included).
        /// </summary>
        public static List<Component> FindActive(Type type)
        {
            // Types that are not components cannot be in the scene, so Click then has no target
            // for instance methods.
            if (!typeof(Component).IsAssignableFrom(type))
            {
                return new List<Component>();
            }

            // The closed generic call returns a T[], which is read through Array and cast element
            // by element.
            var found = (Array)findObjectsOfType.MakeGenericMethod(type).Invoke(null, null);
            return found.Cast<Component>().ToList();
        }

        /// <summary>
        /// Prints the state, the stats, the skin, theme and mute, and every visible UI text.
        /// </summary>
        public static void Show(TextWriter output)
        {
            // The first enabled game state is reported, or "none" when no state is enabled.
            var state = Object.FindObjectsOfType<GameStateBase>().FirstOrDefault(s => s.IsEnabled);
            var game = TelbetorGame.Instance;
            var themes = ColorThemes.Instance;
            output.WriteLine("state: " + (state == null ? "none" : state.GetType().Name));
            // The cast drops the fraction of the score; it does not round.
            output.WriteLine("score: " + (int)Gameplay.Instance.CurrentScore + ", best score: " + game.BestScore +
                             ", games played: " + game.GamesPlayed + ", diamonds: " + game.Diamonds);
            output.WriteLine("skin: " + (themes.CurrentSkin == null ? "none" : themes.CurrentSkin.Index + " " + themes.CurrentSkin.Name) +
                             ", theme: " + themes.CurrentTheme.gameObject.name +
                             ", mute: " + (SoundManager.Instance.IsMuted ? "on" : "off"));
            var header = Player.Instance.GetHeaderPosition();
            var death = DeathPoint.Instance;
            // The death marker counts as shown exactly when its SpriteRenderer is enabled.
            output.WriteLine("line: header at " + Point(header) + (Player.Instance.IsHeaderMoving ? ", moving" : "") +
                             ", death marker " + (death.SpriteRenderer.enabled ? "at " + Point(death.transform.position) : "hidden"));
            // Null entries in ActiveChunks are skipped, and each chunk is printed with its world x
            // range.
            output.WriteLine("chunks: " + string.Join(", ", Gameplay.Instance.ActiveChunks.Where(c => c != null)
                .Select(c => c.name + " " + Format(c.WorldRect.xMin) + ".." + Format(c.WorldRect.xMax))));
            output.WriteLine("texts:");
            foreach (var text in Object.FindObjectsOfType<Text>())
            {
                if (IsVisible(text) && !string.IsNullOrEmpty(text.text))
                {
                    // Line breaks inside a text are turned into " / ", so each text stays on one
                    // output line.
                    output.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " / "));
                }
            }
        }

        private static string Point(Vector3 p)
        {
            return "(" + Format(p.x) + ", " + Format(p.y) + ")";
        }

        private static string Format(float value)
        {
            // One decimal with a dot on every locale, so for example 3.14159 prints as "3.1".
            return value.ToString("0.0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A text shows when it is enabled and every canvas above it is enabled.
        /// </summary>
        private static bool IsVisible(Text text)
        {
            if (!text.enabled)
            {
                return false;
            }

            Canvas nearest = null;
            // The walk goes up to the root, and any disabled canvas on the way hides the text.
            for (var t = text.transform; t != null; t = t.parent)
            {
                var canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled)
                {
                    return false;
                }
                if (canvas != null && nearest == null)
                {
                    // The first canvas met going up is the one whose camera is used for the screen
                    // test.
                    nearest = canvas;
                }
            }

            // A text with no canvas above it counts as visible without the screen test.
            return nearest == null || IsOnScreen(text.rectTransform, nearest.worldCamera);
        }

        /// <summary>
        /// Whether the rect overlaps the screen (a popup parked below it does not show).
        /// </summary>
        private static bool IsOnScreen(RectTransform rect, Camera camera)
        {
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners
            // 0 and 2 bound the rect.
            Vector2 min = RectTransformUtility.WorldToScreenPoint(camera, corners[0]);
            Vector2 max = RectTransformUtility.WorldToScreenPoint(camera, corners[2]);
            // The check is a plain overlap test. For example, on a screen 1080 high, a rect
            // spanning y -2000 to -500 has max.y below 0 and counts as hidden.
            return max.x >= 0 && min.x <= Screen.width && max.y >= 0 && min.y <= Screen.height;
        }
    }
}
