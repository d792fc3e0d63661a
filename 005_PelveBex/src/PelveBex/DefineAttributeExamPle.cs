/*
 * Marks sample fields with Define: a stage enum type with the filter on and off, a part type on an
 * int field, and the same part type on a string field.
 */
using System;
using UnityEngine;
using PelveBex;

namespace PelveBex
{
    using static EvilOfDarkness.Client.Define.Part;

public class DefineAttributeExample : MonoBehaviour {

    [Define(typeof(EvilOfDarkness.Define.Stage.Type), true)]
    public int stageTypeUseFilter;
    
    [Define(typeof(EvilOfDarkness.Define.Stage.Type), false)]
    public int stageTypeNotUseFilter;
    
    [Define(typeof(eType))]
    public int partType;
    
    [Define(typeof(eType))]
    public string notSupportType;
}
}
