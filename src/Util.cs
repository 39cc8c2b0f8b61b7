using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Helpers behind LuaHelper: shaders found again by name, roles built from parts, assemblies loaded by reflection.
/// </summary>
public class Util
{
    /// <summary>
    /// Gives each material of every renderer below go (inactive too) the shader of the same name found again,
    /// as materials loaded from a bundle may hold a shader that does not run here.
    /// </summary>
    public static void ResetShader(GameObject go)
    {
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material mat in r.sharedMaterials)
            {
                if (null != mat && null != mat.shader)
                {
                    Shader shader = Shader.Find(mat.shader.name);
                    if (null != shader)
                    {
                        mat.shader = shader;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The first object becomes the body; every other part's skinned renderers move under the body, their bones
    /// and root bone rebound to the body's transforms of the same names, and the rest of the part is destroyed.
    /// </summary>
    public static GameObject GenerateRole(GameObject[] gos, bool isOptimizeGameObjects)
    {
        GameObject body = Object.Instantiate(gos[0]);
        Dictionary<string, Transform> bodyBones = new Dictionary<string, Transform>();
        foreach (Transform t in body.GetComponentsInChildren<Transform>(true))
        {
            bodyBones[t.name] = t;
        }
        for (int i = 1; i < gos.Length; i++)
        {
            GameObject part = Object.Instantiate(gos[i]);
            foreach (SkinnedMeshRenderer smr in part.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            {
                smr.transform.SetParent(body.transform, false);
                Transform[] bones = new Transform[smr.bones.Length];
                for (int j = 0; j < bones.Length; j++)
                {
                    bodyBones.TryGetValue(smr.bones[j].name, out bones[j]);
                }
                smr.bones = bones;
                if (null != smr.rootBone)
                {
                    Transform rootBone;
                    bodyBones.TryGetValue(smr.rootBone.name, out rootBone);
                    smr.rootBone = rootBone;
                }
            }
            if (part.transform.parent == body.transform)
            {
                // The renderer sat on the part's root, which now belongs to the body: only the rest of the part goes.
                for (int c = part.transform.childCount - 1; c >= 0; c--)
                {
                    Object.Destroy(part.transform.GetChild(c).gameObject);
                }
            }
            else
            {
                Object.Destroy(part);
            }
        }
        if (isOptimizeGameObjects)
        {
            AnimatorUtility.OptimizeTransformHierarchy(body, new string[0]);
        }
        return body;
    }

    public static string ReflectionDll(string path)
    {
        return Assembly.Load(File.ReadAllBytes(path)).FullName;
    }
}
