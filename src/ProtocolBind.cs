/*
 * Holds a protocol name, a message id and several inspector strings for a UI object, and derives
 * keys from them. The full name is built from the object's path under the UI root, the bind key is
 * a copy of the protocol name, and the return-type descriptor is normalised from
 * EComponentName_Fun. It also keeps a LuaState set by the caller.
 */
using Game;
using UnityEngine;
using System.Collections.Generic;


public class ProtocolBind : MonoBehaviour
{
    public string EProtocolName;        //协议名字
    public uint MSG_ID;
    
    public string EComponentName = string.Empty;
    public string EComponentName_Fun = string.Empty;
    private LuaState luaState;
    public int comIndex = 0;
    public int comFunIndex = 0;
    public int fileIndex = 0;
    public int fieldIndex = 0;

    public string MessageIdStr = string.Empty;
    public string fullName = string.Empty;
    public string ProtocolField = string.Empty;
    public string ChildGameObject = string.Empty;

    public string bingProKey = string.Empty;

    public string AssignmentFun = string.Empty;

    /// <summary>
    /// Walks up the parents, putting each object's name in front of the result with a '_' between
    /// names. The walk stops after the object directly under "UI Root (3D)", and an object with no
    /// parent adds nothing. For UI Root (3D) &gt; A &gt; B &gt; C, starting from C gives "A_B_C".
    /// </summary>
    public void GetName(GameObject obj, ref string name)
    {
        if (obj.transform.parent == null)
        {
            return;
        }
        name = obj.name + (string.IsNullOrEmpty(name) ? string.Empty : "_" + name);           
        if(obj.transform.parent.gameObject.name.Equals("UI Root (3D)"))
        {
            return;
        }

        GetName(obj.transform.parent.gameObject, ref name);
    }
    public void SetFullName()
    {
        if(!string.IsNullOrEmpty(EComponentName))
        { 
            string fullname = string.Empty;

            GetName(gameObject, ref fullname);
            fullName = fullname + "_" + EComponentName;   
        }
    }

    public void SetBindKey()
    {
        bingProKey = EProtocolName;
    }

    public void SetBindLuaState(LuaState gameLua)
    {
 	    this.luaState = gameLua;
    }

    public LuaState GetBindLuaState()
    {
        return luaState;
    }

    /// <summary>
    /// An empty value becomes "List|". Otherwise only the second and third '|' segments are kept
    /// when the second contains "int": it becomes "number", so "Get|int|x" turns into "number|x".
    /// Other types leave the value unchanged.
    /// </summary>
    public void SetReturnType()
    {
        string[] strs = EComponentName_Fun.Split('|');
        //默认返回值
        if (string.IsNullOrEmpty(EComponentName_Fun))
        {
            strs = new string[3];
            strs[2] = string.Empty;
            strs[1] = "List";
            EComponentName_Fun = strs[1] + "|" + strs[2];
        }
        else
        {
            if (strs[1].Contains("String"))
            {

            }
            else if (strs[1].Contains("int"))
            {
                strs[1] = "number";
                EComponentName_Fun = strs[1] + "|" + strs[2];
            }

        }
    }

    void onStart()
    {

    }
}
