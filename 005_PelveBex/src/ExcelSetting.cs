/*
 * Stores two folder settings relative to the Unity Assets folder and turns each into an absolute
 * folder path ending in one slash; "GameData" becomes Application.dataPath + "/GameData/", and a
 * leading or trailing slash in the setting does not double up.
 */
using System;
using System.Linq;
using UnityEngine;

public class ExcelSetting : ScriptableObject
{
    public string createScriptableObjectMakeForder = "GameData/";
    public string createScriptMakeForder = "GameData/";

    public string GetScriptableObjectMakeForderPath()
    {
        string retval = Application.dataPath + "/" + this.createScriptableObjectMakeForder;
        if (retval.Last() != '/')
        {
            retval += "/";
        }

        return retval.Replace("//", "/");
    }

    public string GetDataClassScriptMakeForderPath()
    {
        string retval = Application.dataPath + "/" + this.createScriptMakeForder;
        if (retval.Last() != '/')
        {
            retval += "/";
        }
        return retval.Replace("//", "/");
    }
}
