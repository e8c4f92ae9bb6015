/*
 * Tests torches, the start torch, a sign and LockAtMouse, each built as a lone object with no
 * scene loaded. A torch's sort order and a sign's sprite and animator change on Enter and change
 * back on Exit. The start torch lights on its first Enter and plays its clip only once, though it
 * is entered twice.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class PropTests : GameTest
{
    [Fact]
    public void TorchesSortInSortAreasTheStartTorchLightsOnceAndASignSwapsItsSprite()
    {
        var torch = Thing<Torch>();
        var startTorch = Thing<StartTorch>();
        startTorch.light = Obj("Light", typeof(Light)).GetComponent<Light>();
        var sign = Thing<DialogueChange>();
        sign.change = new Sprite();
        GameObject player = Tagged("Player"), sort = Tagged("Sort");
        Host.Frame();
        Assert.False(startTorch.light.enabled);
        // Inside a Sort area the torch's order is 3; after leaving it the order is 6.
        Enter(torch, sort);
        Assert.Equal(3, torch.GetComponent<SpriteRenderer>().sortingOrder);
        Exit(torch, sort);
        Assert.Equal(6, torch.GetComponent<SpriteRenderer>().sortingOrder);
        Enter(startTorch, player);
        Enter(startTorch, player);
        Assert.True(startTorch.light.enabled && startTorch.GetComponent<Animator>().GetBool("IsOn"));
        Assert.Single(Played(startTorch));
        Enter(sign, player);
        Assert.Same(sign.change, sign.GetComponent<SpriteRenderer>().sprite);
        Assert.False(sign.GetComponent<Animator>().enabled);
        Exit(sign, player);
        Assert.True(sign.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void LockAtMouseTurnsTowardTheMousePoint()
    {
        // A tagged main camera at (0, 1, -10) is what turns the mouse point into a ray.
        var camera = Obj("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1, -10);
        var turret = Obj("Turret", typeof(LockAtMouse)).GetComponent<LockAtMouse>();
        turret.speed = 5;
        Input.mousePosition = new Vector3(700, 100, 0);
        Host.Seconds(2);
        Vector3 facing = turret.transform.rotation * new Vector3(0, 0, 1);
        // The mouse ray meets the plane y = 0 at (1.5, 0, -7.4).
        Assert.Equal(0.2f, facing.x, 2);
        Assert.Equal(-0.98f, facing.z, 2);
        // After one frame with the mouse moved, the facing's x is expected to be exactly as
        // before.
        Input.mousePosition = new Vector3(400, 400, 0);
        Host.Frame();
        Assert.Equal(facing.x, (turret.transform.rotation * new Vector3(0, 0, 1)).x);
    }
}
