/*
 * Builds a character part into a model. A part that is not a weapon merges every skinned mesh
 * under its object into its own SkinnedMeshRenderer and rebinds the bones by name onto the
 * skeleton under the model root. A weapon or sub-weapon part instead finds one named bone and
 * copies that bone's transform onto itself every LateUpdate. ModelRoot must be set before
 * BuildParts, because both paths search the hierarchy under modelRoot.
 */
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Define;
using UnityEngine;

public class EodPart : MonoBehaviour
{
    public Part.eType partType;
    public string boneName;

    public static class GameObjectName
    {
        public const string RootBone = "Bip001";
    }
    private Transform modelRoot;
    private Transform linkedBone;
    private Transform cachedTransform;

    public void BuildParts()
    {
        if(partType == Part.eType.Weapon || partType == Part.eType.SubWeapon)
        {
            FindBoneToLink();
        }
        else
        {
            ConnectPartToModel();
        }

    }

    public void ConnectPartToModel()
    {
        GameObject go = this.gameObject;
        SkinnedMeshRenderer skinnedMeshRenderer = go.GetComponent<SkinnedMeshRenderer>();
        List<CombineInstance> combineInstances = new List<CombineInstance>();
        List<Material> materials = new List<Material>();
        List<Transform> bones = new List<Transform>();

        // GetComponentsInChildren also returns the renderer on this object itself, so its current
        // mesh and materials are among the sources. The true argument includes inactive children.
        SkinnedMeshRenderer[] skinnedMeshRenderers = go.GetComponentsInChildren<SkinnedMeshRenderer>(true);

        Transform[] transforms = modelRoot.GetComponentsInChildren<Transform>(true);

        foreach (SkinnedMeshRenderer smr in skinnedMeshRenderers)
        {
            if (smr == null)
            {
                continue;
            }

            materials.AddRange(smr.materials);

            // There is one CombineInstance per submesh. A mesh with 3 submeshes adds 3 entries, in
            // the same order as its materials were added above.
            for (int sub = 0; sub < smr.sharedMesh.subMeshCount; sub++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = smr.sharedMesh;
                ci.subMeshIndex = sub;
                combineInstances.Add(ci);
            }

            foreach (Transform bone in smr.bones)
            {
                // A bone with no same-named transform under modelRoot is kept as the part's own
                // bone. If several transforms share the name, the first one in hierarchy order
                // wins.
                Transform match = bone;
                foreach (Transform transform in transforms)
                {
                    if (transform == null)
                    {
                        continue;
                    }

                    if (bone.name == transform.name)
                    {
                        match = transform;

                        break;
                    }
                }
                bones.Add(match);
            }
        }

        skinnedMeshRenderer.sharedMesh = new Mesh();
        // mergeSubMeshes false keeps one submesh per source submesh, so the materials list lines
        // up with them. useMatrices false leaves the vertices in each source mesh's own
        // coordinates.
        skinnedMeshRenderer.sharedMesh.CombineMeshes(combineInstances.ToArray(), false, false);

        skinnedMeshRenderer.bones = bones.ToArray();
        // The root bone is looked up by the name Bip001 under modelRoot.
        skinnedMeshRenderer.rootBone = modelRoot.FindChild(GameObjectName.RootBone);

        skinnedMeshRenderer.materials = materials.ToArray();
    }

    public void FindBoneToLink()
    {
        Transform[] transforms = modelRoot.GetComponentsInChildren<Transform>(true);

        foreach (Transform bone in transforms)
        {
            // Both names are lowered, so the match ignores case. If nothing matches, linkedBone
            // keeps its earlier value, which is null until a match is found, and UpdatePart then
            // does nothing.
            if (bone.name.ToLower() == boneName.ToLower())
            {
                linkedBone = bone;
                break;
            }
        }
    }

    public Transform ModelRoot
    {
        set { modelRoot = value; }
    }

    void Awake()
    {
        cachedTransform = transform;
    }

    /// <summary>
    /// Copying in LateUpdate means it happens after animation has posed the bone for the frame.
    /// </summary>
    void LateUpdate()
    {
        UpdatePart();
    }

    private void UpdatePart()
    {
        if (partType != Part.eType.Weapon && partType != Part.eType.SubWeapon)
        {
            return;
        }

        if (linkedBone != null)
        {
            cachedTransform.position = linkedBone.position;
            cachedTransform.rotation = linkedBone.rotation;
            // Position and rotation are matched in world space, but localScale is copied from the
            // bone's local scale, not its world scale.
            cachedTransform.localScale = linkedBone.localScale;
        }
    }
}
