// Unity's player for this game in a console: it delivers the player's input (a button's onClick, a tap on a grid
// tile, the Escape key), runs the frames, and describes what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Scripts.src.game;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>Runs one typed command; false for quit.</summary>
        public static bool Execute(string line)
        {
            var parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return true;
            }
            switch (parts[0])
            {
                case "click":
                    Click(parts[1], parts.Length > 2 ? parts[2] : null);
                    EngineLoop.Frame(FrameTime);
                    break;
                case "tap":
                    Tap(int.Parse(parts[1]), int.Parse(parts[2]));
                    EngineLoop.Frame(FrameTime);
                    break;
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    EngineLoop.Frame(FrameTime);
                    break;
                case "wait":
                    EngineLoop.RunFor(float.Parse(parts[1], CultureInfo.InvariantCulture), FrameTime);
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("unknown command: " + parts[0] + " (click Type.Method [arg], tap X Y, back, wait S, quit)");
                    break;
            }
            return !Application.QuitRequested;
        }

        /// <summary>What a button's persistent onClick does: call the public method on the active component ([Object/]Type,
        /// Type#N for the Nth active one of that type; an object argument is named: the component of that type on the
        /// named object under it).</summary>
        private static void Click(string target, string argument)
        {
            var dot = target.LastIndexOf('.');
            var typeName = target.Substring(0, dot);
            var methodName = target.Substring(dot + 1);
            var slash = typeName.IndexOf('/');
            var objectName = slash < 0 ? null : typeName.Substring(0, slash);
            typeName = typeName.Substring(slash + 1);
            var hash = typeName.IndexOf('#');
            var skip = hash < 0 ? 0 : int.Parse(typeName.Substring(hash + 1)) - 1;
            typeName = hash < 0 ? typeName : typeName.Substring(0, hash);
            var component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
                .Where(c => c.isActiveAndEnabled && c.GetType().Name == typeName && (objectName == null || c.name == objectName))
                .Skip(skip).FirstOrDefault();
            if (component == null)
            {
                Console.WriteLine("no active " + typeName + " on screen");
                return;
            }
            var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (method == null)
            {
                Console.WriteLine("no public " + typeName + "." + methodName + (argument == null ? "()" : "(arg)"));
                return;
            }
            var type = argument == null ? null : method.GetParameters()[0].ParameterType;
            var args = argument == null ? null : new object[] { typeof(Component).IsAssignableFrom(type)
                ? component.gameObject.GetComponentsInChildren(type, true).FirstOrDefault(c => c.name == argument)
                : Convert.ChangeType(argument, type, CultureInfo.InvariantCulture) };
            EngineLoop.Invoke(() => method.Invoke(component, args));
        }

        /// <summary>A tap on grid tile (x, y): its own Button is pressed.</summary>
        private static void Tap(int x, int y)
        {
            var grid = InGameCore.Instace == null ? null : InGameCore.Instace._GridSpaceView;
            if (grid == null || !grid.isActiveAndEnabled || grid._Grid == null || x < 0 || y < 0 || x >= grid._Width || y >= grid._Height
                || x + y * grid._Width >= grid._Grid.Count)
            {
                Console.WriteLine("no tile " + x + " " + y + " on screen");
                return;
            }
            grid.GetTileView(x, y).GetComponent<Button>().Press();
        }

        /// <summary>The current screen, the open popups, the texts the top one shows (not those of a panel scaled to
        /// nothing, such as a closed level popup) and the board while a grid is shown.</summary>
        public static string Describe()
        {
            var text = new StringBuilder();
            var holder = ScreenHolder.Instance;
            if (holder == null)
            {
                return "no screen\n";
            }
            text.AppendLine("screen: " + (holder._CurrentScreenItem == null ? "-" : holder._CurrentScreenItem._ScreenId));
            if (holder._OpenedPopups.Any())
            {
                text.AppendLine("popups: " + string.Join(", ", holder._OpenedPopups.Select(p => p._ScreenId)));
            }
            var top = holder.GetCurrentOpenedScreen();
            if (top != null && top._Screen != null)
            {
                var labels = top._Screen.GetComponentsInChildren<Text>().Where(t => t.GetComponentsInParent<Transform>().All(p => p.localScale.x > 0.01f))
                    .Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)).ToArray();
                if (labels.Any())
                {
                    text.AppendLine("texts: " + string.Join(" | ", labels));
                }
            }
            var grid = InGameCore.Instace == null ? null : InGameCore.Instace._GridSpaceView;
            if (grid != null && grid.gameObject.activeInHierarchy && grid._Ready && grid._Grid.Count == grid._Width * grid._Height)
            {
                text.AppendLine("board:");
                for (var y = 0; y < grid._Height; y++)
                {
                    text.Append("  ");
                    for (var x = 0; x < grid._Width; x++)
                    {
                        var type = grid.GetTileView(x, y)._Type;
                        text.Append(type == Tile.TYPE_CROSS ? " X" : type == Tile.TYPE_CIRCLE ? " O" : " .");
                    }
                    text.AppendLine();
                }
            }
            return text.ToString();
        }
    }
}
