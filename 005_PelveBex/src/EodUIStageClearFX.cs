/*
 * Adds no members; all behaviour comes from EodUIBase.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

public class EodUIStageClearFX :EodUIBase 
{    
}
