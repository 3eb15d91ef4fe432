/*
 * Assembles a character model under a parent object: a skeleton prefab is instantiated as a child
 * named "root", Hair, Head, Body and Foot skinned meshes are grafted onto its Bip01 bones, and
 * then animation clips and a weapon are attached. Each asset is requested through
 * DataCentre.LoadAssetBundle first, and through Resources.Load with the same path when that yields
 * nothing. getInstance hands out one shared instance. Its constructor calls PlayerConfig.SetPaths,
 * and AddActions later reads PlayerConfig.paths.
 */
using Lua;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 玩家模型
/// </summary>
public class PlayerPacker
{
    private  static PlayerPacker m_instance;
    //构建玩家配置数据
    public PlayerPacker()
    {
        PlayerConfig.SetPaths();
    }
    public static PlayerPacker getInstance()
    {
        if(m_instance == null)
        {
            m_instance = new PlayerPacker();
        }
        return m_instance;
    }
    /// <summary>
    /// Returns the new root, or null when parent or boneInfo is missing. boneInfo is split on '_':
    /// the first segment names the skeleton folder and the second names the model. For example,
    /// "2_1001" loads "Player/Bones/Bone2/1001" and takes the hair from
    /// "Player/Bones/Bone2/1001_2_Hair"; later segments are ignored. An actId or weaponId of -1
    /// skips the clips or the weapon.
    /// </summary>
    public GameObject BuildRole(GameObject parent, string boneInfo, int actId = (-1), int weaponId = (-1))
    {
        if (parent == null || string.IsNullOrEmpty(boneInfo))
            return null;

        // Any root from an earlier build under the same parent is handed to
        // DataCentre.ChildDestroy before the new one is created.
        GameObject root = DataCentre.getChild(parent, "root");
        if(root != null)
            DataCentre.ChildDestroy(root);

        string[] arrBone = boneInfo.Split('_');
        // A boneInfo without an underscore throws on arrBone[1]; any failure is logged here and the
        // caller gets null.
        try
        {
            string bonePath = "Player/Bones/Bone" + arrBone[0] + "/";
            string bonePathStr = bonePath + arrBone[1];
            GameObject obj1 = DataCentre.LoadAssetBundle(bonePathStr, typeof(GameObject)) as GameObject;
            if (obj1 == null)
                obj1 = Resources.Load(bonePathStr) as GameObject;
            root = UnityEngine.Object.Instantiate(obj1) as GameObject;
            root.name = "root";
            root.transform.parent = parent.transform;
            root.layer = parent.layer;
            root.transform.localPosition = new Vector3(0, 0, 0);
            root.transform.localScale = new Vector3(1, 1, 1);
            root.transform.localRotation = Quaternion.Euler(0, 0, 0);
            SetPlayer setPlayerCompt = root.AddComponent<SetPlayer>();
            setPlayerCompt.WeaponType = 100;
            // Without a Bip01 child, BuildPart returns at once and no parts are added.
            GameObject bip01 = DataCentre.getChild(root, "Bip01");
            this.BuildPart(bip01, "Hair", bonePath + arrBone[1] + "_" + arrBone[0] + "_Hair");
            this.BuildPart(bip01, "Head", bonePath + arrBone[1] + "_" + arrBone[0] + "_Head");
            this.BuildPart(bip01, "Body", bonePath + arrBone[1] + "_" + arrBone[0] + "_Body");
            this.BuildPart(bip01, "Foot", bonePath + arrBone[1] + "_" + arrBone[0] + "_Foot");

            // weaponId doubles as the type that selects the clip path prefix in
            // PlayerConfig.paths.
            if (actId != -1)
                this.AddActions(root, actId, weaponId);

            if (weaponId != -1)
                this.ChangeWeapon(root, "s_r_palm", weaponId);
            
            // This runs after the weapon is mounted, so the weapon, which ChangeWeapon placed on
            // the Default layer, ends up on the parent's layer too.
            DataCentre.SetLayerChildren(root, parent.layer);
        }
        catch (Exception e)
        {
            CLogger.Log("build to exception" + e);
            root = null;
        }

        return root;
    }

    /// <summary>
    /// Copies one skinned part onto a skeleton. The part prefab is instantiated only to read its
    /// SkinnedMeshRenderer; its mesh and material move to a child of baseRoot named partName, and
    /// its bones are remapped onto baseRoot. The temporary instance is destroyed in every outcome,
    /// and exceptions are logged rather than thrown.
    /// </summary>
    public void BuildPart(GameObject baseRoot, string partName, string path)
    {
        if (baseRoot == null || string.IsNullOrEmpty(partName) || string.IsNullOrEmpty(path))
            return;

        GameObject obj1 = null;
        GameObject partModel = null;
        try
        {
            obj1 = DataCentre.LoadAssetBundle(path, typeof(GameObject)) as GameObject;
            if (obj1 == null)
                obj1 = Resources.Load(path) as GameObject;

            partModel = UnityEngine.Object.Instantiate(obj1) as GameObject;

            // The renderer may sit on the prefab's root or on a descendant; a part with neither is
            // discarded.
            SkinnedMeshRenderer partRendner = partModel.GetComponent<SkinnedMeshRenderer>() == null ? partModel.GetComponentInChildren<SkinnedMeshRenderer>() : partModel.GetComponent<SkinnedMeshRenderer>();
            if (partRendner == null)
            {
                UnityEngine.Object.Destroy(partModel);
                return;
            }

            List<Transform> bones = new List<Transform>();
            // The source bone order is kept because the mesh's bone weights index into this array;
            // each bone is swapped for the same-named transform under baseRoot.
            foreach (Transform t in partRendner.bones)
            {
                bones.Add(baseRoot.GetChildByName(t.gameObject.name).transform);
            }

            GameObject tempPart = baseRoot.GetChildByName(partName);
            GameObject part = tempPart != null ? tempPart : new GameObject(partName);
            SkinnedMeshRenderer smr = part.GetComponent<SkinnedMeshRenderer>() == null ? part.AddComponent<SkinnedMeshRenderer>() : part.GetComponent<SkinnedMeshRenderer>();
            // Reading .material gives a renderer-specific copy, so the white tint below changes
            // only this part and not the prefab's shared material.
            smr.material = partRendner.material;
            smr.material.SetColor("_Color", Color.white);
            smr.sharedMesh = partRendner.sharedMesh;
            smr.bones = bones.ToArray();

            if (baseRoot.GetChildByName(partName))
                baseRoot.removeChildName(partName);

            baseRoot.AddChild(part);

            //清除释放partModel
            UnityEngine.Object.Destroy(partModel);
        }
        catch (Exception e)
        {
            CLogger.Log("BuildPart----exception" + e);
            if (partModel != null)
                UnityEngine.Object.Destroy(partModel);
        }
    }

    /// <summary>
    /// Gives one part the DoubleSide/Transparent/DiffuseAlpha shader and a texture from
    /// "Player/Textures/" plus txtPath, tinted white.
    /// </summary>
    public void ChangeClothes(GameObject root, string partName, string txtPath)
    {
        if (root == null || string.IsNullOrEmpty(partName) || string.IsNullOrEmpty(txtPath))
            return;

        Shader txtShader = Shader.Find("DoubleSide/Transparent/DiffuseAlpha");
        GameObject part = root.GetChildByName(partName);
        SkinnedMeshRenderer smr = part.GetComponent<SkinnedMeshRenderer>() == null ? part.AddComponent<SkinnedMeshRenderer>() : part.GetComponent<SkinnedMeshRenderer>();

        Texture txtPart = DataCentre.LoadAssetBundle("Player/Textures/" + txtPath, typeof(Texture)) as Texture;
        if (txtPart == null)
            txtPart = Resources.Load("Player/Textures/" + txtPath, typeof(Texture)) as Texture; 
        smr.material.shader = txtShader;
        smr.material.mainTexture = txtPart;
        smr.material.SetColor("_Color", Color.white);
    }

    /// <summary>
    /// Mounts the prefab "Player/Weapons/" plus weaponId under the child named addPoint, first
    /// removing anything already mounted there so that only one weapon is held. Nothing happens if
    /// addPoint is not found. The layer is set before parenting.
    /// </summary>
    public void ChangeWeapon(GameObject root, string addPoint, int weaponId = (-1), string layerName = "Default")
    {
        if (root == null || string.IsNullOrEmpty(addPoint) || weaponId == -1)
            return;

        GameObject weaponAdd = root.GetChildByName(addPoint);
        if (weaponAdd)
        {
            if (weaponAdd.transform.childCount > 0)
                DataCentre.removeAllChild(weaponAdd);
            GameObject weaponObj = DataCentre.LoadAssetBundle("Player/Weapons/" + weaponId, typeof(GameObject)) as GameObject;
            if (weaponObj == null)
                weaponObj = Resources.Load("Player/Weapons/" + weaponId) as GameObject;
            GameObject weapon = UnityEngine.Object.Instantiate(weaponObj) as GameObject;
            //设置层级
            DataCentre.SetLayerChildren(weapon,LayerMask.NameToLayer(layerName) );   
            weapon.transform.parent = weaponAdd.transform;
            weapon.transform.localScale = new Vector3(1, 1, 1);
            weapon.transform.localPosition = new Vector3(0, 0, 0);
            weapon.transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    /// <summary>
    /// Registers a clip under actName, replacing any clip of that name. The Animation is taken from
    /// root, else found through getComponentByChild, else added to root. "idle" and "run" loop, and
    /// "idle" becomes the default clip. Every call ends by playing "idle", whatever actName was.
    /// </summary>
    public void AddAction(GameObject root, string path, string actName)
    {
        if (root == null || string.IsNullOrEmpty(path) || string.IsNullOrEmpty(actName))
            return;

        Animation anim = root.GetComponent<Animation>() == null ? (Animation)root.getComponentByChild("Animation") : root.GetComponent<Animation>();
        anim = anim == null ? root.AddComponent<Animation>() : anim;

        AnimationClip clip = anim.GetClip(actName);
        if (clip != null)
            anim.RemoveClip(actName);

        AnimationClip actClip = DataCentre.LoadAnimationClip(path);
        if (actClip)
        {
            anim.AddClip(actClip, actName);
            if (actName == "idle" || actName == "run")
            {
                anim[actName].wrapMode = WrapMode.Loop;
                if (actName == "idle")
                    anim.clip = actClip;
            }
        }            
        anim.Play("idle");
    }

    /// <summary>
    /// PlayerConfig.actions maps actId to comma-separated clip names, and each name is loaded from
    /// the path prefix plus that name. For example, "idle,run" with prefix P adds P+"idle" as
    /// "idle" and P+"run" as "run".
    /// </summary>
    public void AddActions(GameObject root, int actId, int type = 100)
    {
        string[] arrActions = PlayerConfig.actions.GetValue(actId).ToString().Split(',');
        string path = PlayerConfig.paths[type] as string;
        int len = arrActions.Length;
        for (int i = 0; i < len; i++)
        {
            AddAction(root, path + arrActions[i], arrActions[i]);
        }
    }
}
