// Stand-in for the A* Pathfinding Project's graph serializer. The stand-in's own plain format: UTF-8 text, one
// triangle a line, "x0 z0 x1 z1 x2 z2 flags" (invariant numbers); the lines make one RecastGraph.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Pathfinding.Serialization
{
    public class AstarSerializer
    {
        RecastGraph _graph;

        public AstarSerializer(AstarData data)
        {
        }

        // False when the bytes are empty or any line is not seven numbers.
        public bool OpenDeserialize(byte[] bytes)
        {
            _graph = new RecastGraph();
            string[] lines = Encoding.UTF8.GetString(bytes).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            foreach (string line in lines)
            {
                string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                float[] v = new float[6];
                uint flags = 0;
                bool ok = p.Length == 7 && uint.TryParse(p[6], NumberStyles.Integer, CultureInfo.InvariantCulture, out flags);
                for (int i = 0; ok && i < 6; i++)
                {
                    ok = float.TryParse(p[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]);
                }
                if (!ok)
                {
                    return false;
                }
                _graph.nodes.Add(new TriangleMeshNode { a = new Vector3(v[0], 0f, v[1]), b = new Vector3(v[2], 0f, v[3]), c = new Vector3(v[4], 0f, v[5]), Flags = flags });
            }
            return lines.Length > 0;
        }

        public NavGraph[] DeserializeGraphs()
        {
            return new NavGraph[] { _graph };
        }

        public void CloseDeserialize()
        {
        }
    }
}
