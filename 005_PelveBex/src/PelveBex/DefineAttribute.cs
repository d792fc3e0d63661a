/*
 * A Unity PropertyAttribute that records a Type and a default-filter flag for the property drawer
 * of the field it marks.
 */
using System;
using UnityEngine;
using PelveBex;

namespace PelveBex
{
public class DefineAttribute : PropertyAttribute {
    public Type type;
    public bool useDefaultFilter;

    public DefineAttribute(Type type, bool useDefaultFilter = true)
    {
        this.type = type;
        this.useDefaultFilter = useDefaultFilter;
    }
    
    
}
}
