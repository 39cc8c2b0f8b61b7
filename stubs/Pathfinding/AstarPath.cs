// Stand-in for the A* Pathfinding Project: the AstarPath component (active, graphs, astarData, work items and their
// flush), a recast graph of flagged triangles answering PointOnNavmesh, nodes, NNConstraint and GraphHitInfo.
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    public AstarData astarData = new AstarData();
    readonly List<AstarWorkItem> _workItems = new List<AstarWorkItem>();

    public NavGraph[] graphs { get { return astarData.graphs; } }

    public struct AstarWorkItem
    {
        public Func<bool, bool> update;
        public AstarWorkItem(Func<bool, bool> update) { this.update = update; }
    }

    // A destroyed one compares equal to null, so active needs no clearing.
    void Awake()
    {
        active = this;
    }

    // Queued work runs at a flush, forced; an item stays queued until it returns true.
    public void AddWorkItem(AstarWorkItem item)
    {
        _workItems.Add(item);
    }

    public void FlushWorkItems(bool unblockOnComplete, bool block)
    {
        while (_workItems.Count > 0 && _workItems[0].update(true))
        {
            _workItems.RemoveAt(0);
        }
    }
}

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];

        public void DeserializeGraphsPart(Serialization.AstarSerializer sr)
        {
            graphs = sr.DeserializeGraphs();
        }
    }

    public abstract class NavGraph
    {
    }

    public class GraphNode
    {
        public uint Flags;
    }

    // A navmesh triangle on the XZ plane.
    public class TriangleMeshNode : GraphNode
    {
        public Vector3 a, b, c;

        internal bool Contains(Vector3 p)
        {
            float d1 = Side(p, a, b), d2 = Side(p, b, c), d3 = Side(p, c, a);
            return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
        }

        static float Side(Vector3 p, Vector3 u, Vector3 v)
        {
            return (p.x - v.x) * (u.z - v.z) - (u.x - v.x) * (p.z - v.z);
        }
    }

    public class RecastGraph : NavGraph
    {
        public readonly List<TriangleMeshNode> nodes = new List<TriangleMeshNode>();

        // The first triangle holding the point (seen from above, edges included), or null off the navmesh.
        public GraphNode PointOnNavmesh(Vector3 position, NNConstraint constraint)
        {
            foreach (TriangleMeshNode node in nodes)
            {
                if (node.Contains(position))
                {
                    return node;
                }
            }
            return null;
        }
    }

    public class NNConstraint
    {
        public static NNConstraint None { get { return new NNConstraint(); } }
    }

    public struct GraphHitInfo
    {
    }
}
