/*
 * Checks Movemento on the Player that Host builds in Fase1: walking by the axis, jumping only from
 * the ground, riding platforms with normal or turned gravity, and restarting the level. Touches
 * are sent as OnCollisionStay2D and OnCollisionExit2D with a Collision2D. Keys are added to
 * Input.pressed before a frame.
 */
using UnityEngine;
using Xunit;
using static UnityEngine.GameObject;

public class PlayerTests : World
{
    static void Jump()
    {
        // The press lasts this one frame, since Frame clears it.
        Input.pressed.Add("Jump");
        Host.Frame();
    }

    [Fact]
    public void WalksByAxisSpeedAndDeltaTime()
    {
        Load("Fase1");
        var player = Find("Player");
        Input.axes["Horizontal"] = -1;
        Time.deltaTime = 0.5f;
        // The player starts at x 0 and moves by axis times speed times deltaTime: -1 times 5 times
        // 0.5 gives -2.5.
        Host.Frame();
        Assert.Equal(-2.5f, player.transform.position.x);
        Assert.Equal(-1, player.GetComponent<Animator>().GetInteger("andar"));
    }

    [Fact]
    public void JumpsUpFromTheGroundOnly()
    {
        Load("Fase1");
        var player = Find("Player");
        var body = player.GetComponent<Rigidbody2D>();
        var floor = new Collision2D(Find("Chao"));
        // The floor contact is what lets the jump happen.
        player.SendMessage("OnCollisionStay2D", floor);
        Jump();
        Assert.Equal(7, body.velocity.y);
        Assert.Contains("Player plays pulo", sounds.ToString());
        Assert.False(player.GetComponent<Animator>().GetBool("pulo"));
        // AddForce adds to the velocity, so a jump in the air would make it 14.
        player.SendMessage("OnCollisionExit2D", floor);
        Jump();
        Assert.Equal(7, body.velocity.y); // no jump in the air
        Assert.True(player.GetComponent<Animator>().GetBool("pulo"));
    }

    [Fact]
    public void RidesAPlatformAndJumpsDownFromItWithGravityFlipped()
    {
        Load("Fase1");
        var player = Find("Player");
        var platform = new GameObject("Plataforma") { tag = "plataforma" };
        var touch = new Collision2D(platform);
        // Below the player, who stands at y -1, the platform becomes its parent, and the exit
        // frees it. At y 1, above the player, it does so only once Movemento's gravity is set, and
        // a jump then pushes down with -7.
        platform.transform.position = new Vector3(0, -2);
        player.SendMessage("OnCollisionStay2D", touch);
        Assert.Same(platform.transform, player.transform.parent);
        player.SendMessage("OnCollisionExit2D", touch);
        Assert.Null(player.transform.parent);
        platform.transform.position = new Vector3(0, 1);
        player.SendMessage("OnCollisionStay2D", touch);
        Assert.Null(player.transform.parent); // above, with gravity as usual
        player.GetComponent<Movemento>().gravity = true;
        player.SendMessage("OnCollisionStay2D", touch);
        Assert.Same(platform.transform, player.transform.parent);
        Jump();
        Assert.Equal(-7, player.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void RestartsOnROrWhenFallingOut()
    {
        Load("Fase1");
        var player = Find("Player");
        // R reloads Fase1: the old Player is destroyed, and the new one is looked up again.
        Input.pressed.Add("R");
        Host.Frame();
        Assert.False(player); // the level was loaded anew
        player = Find("Player");
        // Standing at y -6 counts as falling out and reloads the level too.
        player.transform.position = new Vector3(0, -6);
        Host.Frame();
        Assert.False(player);
        Assert.Equal("Fase1", Active);
    }
}
