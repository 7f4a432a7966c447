using System.Collections.Generic;
using System.Globalization;

namespace Fish
{
    /// <summary>
    /// The swim paths of the fish, from the ct_path table: for each path, the time in seconds at
    /// which a fish reaches each of its points, so the last time is the whole swim.
    /// </summary>
    public class Path
    {
        private static Dictionary<int, Path> paths = new Dictionary<int, Path>();

        public List<float> times = new List<float>();

        public static void Init()
        {
            paths.Clear();
            string[] lines = Asset.LoadText("ct_path", "config").Replace("\r", "").Split('\n');
            // Line 0 is the header "id<TAB>times"; the times are comma-separated.
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split('\t');
                if (cells.Length != 2)
                {
                    continue;
                }
                Path path = new Path();
                foreach (string time in cells[1].Split(','))
                {
                    path.times.Add(float.Parse(time, CultureInfo.InvariantCulture));
                }
                paths[int.Parse(cells[0])] = path;
            }
        }

        public static Path Get(int pathId)
        {
            Path path;
            paths.TryGetValue(pathId, out path);
            return path;
        }
    }
}
