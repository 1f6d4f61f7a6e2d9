using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    private class NameSet : RuntimeSet<string> { }

    [Fact]
    public void Extensions_SetOnlyTheNamedParts()
    {
        // Clearing the scene keeps objects from earlier tests out of the name lookups.
        Engine.Clear();
        Assert.Equal("(7.00, 2.00, 9.00)", new Vector3(1, 2, 3).SetXZ(7, 9).ToString());
        Vector2 size = new Vector2(1, 2).SetY(5);
        Assert.Equal((1f, 5f), (size.x, size.y));

        var parent = new GameObject("Parent").transform;
        var child = new GameObject("Child").transform;
        child.parent = parent;
        parent.localPosition = new Vector3(1, 1, 5);
        parent.localEulerAngles = new Vector3(0, 0, 30);
        // SetXY and SetEulerZ take world values. (3, 4) less the parent's (1, 1) gives local (2,
        // 3); the world z stays 5, so local z is 0. 90 less the parent's 30 gives 60.
        child.SetXY(3, 4);
        child.SetEulerZ(90);
        // The scale's z is left at 1.
        child.SetLocalScaleXY(2);
        Assert.Equal("(2.00, 3.00, 0.00)", child.localPosition.ToString());
        Assert.Equal("(0.00, 0.00, 60.00)", child.localEulerAngles.ToString());
        Assert.Equal("(2.00, 2.00, 1.00)", child.localScale.ToString());

        Color color = new Color(0.1f, 0.2f, 0.3f, 1).SetAlpha(0.5f);
        Assert.Equal((0.1f, 0.2f, 0.3f, 0.5f), (color.r, color.g, color.b, color.a));
        var sprite = child.gameObject.AddComponent<SpriteRenderer>();
        sprite.SetAlpha(0.25f);
        sprite.SetWidth(3);
        // A new sprite is white, and SetWidth keeps the height at 1.
        Assert.Equal((1f, 1f, 1f, 0.25f), (sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a));
        Assert.Equal((3f, 1f), (sprite.size.x, sprite.size.y));

        var box = child.gameObject.AddComponent<BoxCollider>();
        box.SetSizeYZ(2, 3);
        box.SetCenterX(5);
        // Only y and z are set; x keeps the box's default of 1.
        Assert.Equal("(1.00, 2.00, 3.00)", box.size.ToString());
        Assert.Equal("(5.00, 0.00, 0.00)", box.center.ToString());
    }

    [Fact]
    public void Find_SearchesDeepByNameAndLeavesOutTheRootsOwn()
    {
        Engine.Clear();
        var root = new GameObject("SheepRoot");
        root.AddComponent<SpriteRenderer>();
        var middle = new GameObject("Middle");
        middle.transform.parent = root.transform;
        var deep = new GameObject("Deep");
        deep.transform.parent = middle.transform;
        var deepSprite = deep.AddComponent<SpriteRenderer>();

        Assert.Same(deep.transform, Find.FindChild(root.transform, "Deep"));
        Assert.Same(deep, Find.FindChildAsGameObject(root.transform, "Deep"));
        Assert.Null(Find.FindChild(root.transform, "Missing"));
        // Part of the name is enough: "Sheep" finds "SheepRoot".
        Assert.Same(root.transform, Find.FindParent(deep.transform, "Sheep"));
        Assert.Same(deepSprite, Find.FindComponentInChild<SpriteRenderer>(root.transform, "Deep"));
        // Only direct children, so Deep is left out.
        Assert.Equal(new[] { middle.transform }, Find.FindChildren(root.transform));
        // The root's own sprite is left out, but the by-name list below counts it, giving 2.
        Assert.Equal(new[] { deepSprite }, Find.FindComponentsInChildren<SpriteRenderer>(root.transform));
        Assert.Equal(2, Find.FindComponentsInGameObjectAsList<SpriteRenderer>("SheepRoot").Count);
        Assert.Null(Find.FindComponentInGameObject<SpriteRenderer>("Missing"));
    }

    [Fact]
    public void Refs_ReadTheirConstantOrVariableAndWriteTheVariable()
    {
        var count = ScriptableObject.CreateInstance<IntVar>();
        count.value = 3;
        var countRef = new IntRef();
        Engine.Set(countRef, "constantValue", 8);
        Engine.Set(countRef, "variable", count);
        // A new ref reads its constant until useConstant is turned off.
        Assert.Equal(8, countRef.Value);
        Engine.Set(countRef, "useConstant", false);
        Assert.Equal(3, countRef.Value);
        countRef.Value = 5;
        Assert.Equal(5, count.value);

        var place = ScriptableObject.CreateInstance<Vector3Var>();
        place.value = new Vector3(1, 2, 3);
        var placeRef = new Vector3Ref();
        Engine.Set(placeRef, "variable", place);
        Engine.Set(placeRef, "useConstant", false);
        // Setting Y and Z leaves x of the variable as it was.
        placeRef.Y = 7;
        placeRef.Z = 9;
        Assert.Equal("(1.00, 7.00, 9.00)", place.value.ToString());
    }

    [Fact]
    public void RuntimeSet_AddsOnceAndTellsOnlyOfChanges()
    {
        var set = ScriptableObject.CreateInstance<NameSet>();
        var told = new List<string>();
        set.OnItemAdded = item => told.Add("+" + item);
        set.OnItemRemoved = item => told.Add("-" + item);

        set.Add("Dolly");
        set.Add("Dolly");
        set.Add("Shaun");
        set.Remove("Missing");
        set.Remove("Dolly");

        // A duplicate add and a removal of a missing item tell nothing.
        Assert.Equal(new[] { "+Dolly", "+Shaun", "-Dolly" }, told);
        Assert.Equal(1, set.Count);
        Assert.Equal("Shaun", set.GetItem(0));
    }
}
