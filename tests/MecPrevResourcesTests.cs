/*
 * Uses reflection to check that every public static string property of GuiRes and EditWorkRes
 * returns non-empty text; the failure message names each failing property as Type.Name.
 */
using System;
using System.Linq;
using System.Reflection;
using MecPrev.Resources;
using Xunit;

public class MecPrevResourcesTests
{
    [Fact]
    public void EveryStringPropertyHasAText()
    {
        var empty = new[] { typeof(GuiRes), typeof(EditWorkRes) }
            .SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Static))
            .Where(p => p.PropertyType == typeof(string))
            .Where(p => string.IsNullOrEmpty((string)p.GetValue(null)))
            .Select(p => p.DeclaringType.Name + "." + p.Name)
            .ToList();
        Assert.True(empty.Count == 0, "No text for: " + string.Join(", ", empty));
    }
}
