/*
 * Two worked examples: a Rotate component in a bare arrangement, and a melee combine of two shapes
 * in the full game scene.
 */
using UnityEngine;
using Xunit;

public class ExampleTests
{
    [Fact]
    public void RotateTurnsByItsSpeedOverTime()
    {
        Rotate rotate = null;
        Play.Arrange(() => rotate = new GameObject("Spinner").AddComponent<Rotate>());
        rotate.speed = 90;
        Engine.Run(1);
        Assert.Equal(90, Angle(rotate.transform), 1);
    }

    /// <summary>
    /// Rotates the unit x vector and takes its atan2, giving the z turn in degrees between -180 and
    /// 180, so a 90° spin reads back as 90.
    /// </summary>
    static float Angle(Transform t)
    {
        Vector3 right = t.rotation * Vector2.right;
        return Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
    }

    [Fact]
    public void MeleeLaunchesAShapeIntoItsTwinAndTheSurvivorShowsTheSum()
    {
        Play.Load("Game");
        Engine.Run(1.6f);
        // Both squares lie on the line toward the aim at (20, 0): value 3 at x 3 and value 4 at x
        // 10.
        Enemy_Behavior launched = Play.Shape(Enemy_Behavior.enemyShape.Square, 3, 3, 0);
        Enemy_Behavior survivor = Play.Shape(Enemy_Behavior.enemyShape.Square, 4, 10, 0);
        Play.Aim(20, 0);
        Engine.Run(1.1f);

        Play.Press("Fire1");
        Engine.Run(1);

        // The launched shape is destroyed, and the survivor holds 3 + 4 = 7 and shows it in its
        // TextMesh.
        Assert.False(launched);
        Assert.Equal(7, survivor.Value);
        Assert.Equal("7", survivor.GetComponentInChildren<TextMesh>().text);
    }
}
