/*
 * Unity property attribute, allowed on fields and enums, that stores one label string given when
 * it is constructed.
 */
using UnityEngine;

[System.AttributeUsage(
  System.AttributeTargets.Field | System.AttributeTargets.Enum)]
public class EnumLabelAttribute : PropertyAttribute
{
    public string label;

    public EnumLabelAttribute(string label)
    {
        this.label = label;
    }
}
