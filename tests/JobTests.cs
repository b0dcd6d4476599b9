/*
 * Before each test, resets the static progress and the sound list, loads Earth and runs 20 idle
 * frames so that Start has run and the kid has landed. Tests act only through Game.Play lines,
 * then check the kid's body, the ground tiles, Friend's speech, the milestones and the listed
 * sounds.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

/// <summary>Each test loads Earth through the start and plays input lines, as a player would.</summary>
public class JobTests
{
    /// <summary>
    /// Read anew each time because every load replaces Game.Kid.
    /// </summary>
    Rigidbody2D Body => Game.Kid.GetComponent<Rigidbody2D>();

    public JobTests()
    {
        ShovelKid.Accomplishment = AccomplishmentEnum.NOTHING;
        ShovelKid.IsFlipped = ShovelKid.HasRocketPack = false;
        MasterAudio.playing.Clear();
        Game.Begin();
        Game.Play("20");
    }

    static List<DigTool> Tools() =>
        Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<DigTool>()).Where(t => t != null).ToList();

    static void DigToHell()
    {
        // One-frame lines let the loop stop on the frame the flip happens. 1500 frames are 30 s.
        for (int i = 0; i < 1500 && !ShovelKid.IsFlipped; i++)
            Game.Play("1 Dig AimVertical=-1");
        Assert.True(ShovelKid.IsFlipped);
    }

    [Fact]
    public void WalkPushesSidewaysUpToMaxSpeed()
    {
        Game.Play("60 MoveHorizontal");
        Assert.True(Game.Kid.transform.position.x > 3);
        // The bound lets speed pass the cap by moveForce·dt², 500 × 0.02² = 0.2, so it runs from 5
        // to 5.2.
        Assert.InRange(Body.velocity.x, Game.Kid.maxSpeed, Game.Kid.maxSpeed + Game.Kid.moveForce * Time.deltaTime * Time.deltaTime);
    }

    [Fact]
    public void JumpPushesUpOncePerPress()
    {
        Game.Play("1 Jump");
        float pushed = Body.velocity.y;
        // From rest, (300 − 9.81) × 0.02 ≈ 5.80, which is one frame of jump force plus gravity.
        Assert.Equal((Game.Kid.jumpForce - 9.81f) * Time.deltaTime, pushed, 3);
        Game.Play("5 Jump");
        // Jump was already held on the last line, so no new press happens and gravity alone slows
        // the kid.
        Assert.True(Body.velocity.y < pushed);
    }

    [Fact]
    public void RocketPushesWhileHeldWithOneLoopSound()
    {
        DigToHell();
        Game.Play("90");
        float rising = Body.velocity.y;
        Game.Play("10 Jump");
        Assert.True(Body.velocity.y < rising);
        // Although held for 10 frames, the loop is listed once, and the next frame without Jump
        // stops it.
        Assert.Single(MasterAudio.playing, "SFX_RocketLoop");
        Game.Play("1");
        Assert.DoesNotContain("SFX_RocketLoop", MasterAudio.playing);
    }

    [Fact]
    public void DigClearsTheTileBelowAtMostOncePerRate()
    {
        Assert.True(Game.Friend.artSpriteRender.enabled);
        Game.Play("13 Dig AimVertical=-1");
        // Holding Dig for 13 frames (0.26 s) leaves one tool, aimed down at z = 0. The 14th frame
        // adds a second, with the rate at 0.25 s, or 12.5 frames.
        Assert.Equal(0, Assert.Single(Tools()).transform.eulerAngles.z);
        Game.Play("1 Dig AimVertical=-1");
        Assert.Equal(2, Tools().Count);
        Game.Play("60");
        // After 60 idle frames both tools are gone, the cell under the kid is empty and the kid
        // has dropped past the milestone box at y -1.
        Assert.Empty(Tools());
        Assert.Null(Game.Ground.GetTile(new Vector3Int(0, -1, 0)));
        Assert.Contains("SFX_SHovel", MasterAudio.playing);
        Assert.True(Game.Kid.transform.position.y < 0);
        Assert.Equal(AccomplishmentEnum.BROKEGROUND, ShovelKid.Accomplishment);
        Assert.False(Game.Friend.artSpriteRender.enabled);
    }

    [Fact]
    public void RestartResetsProgressAndReloadsEarth()
    {
        DigToHell();
        Game.Play("1 Restart");
        Assert.Equal(AccomplishmentEnum.NOTHING, ShovelKid.Accomplishment);
        Assert.False(ShovelKid.HasRocketPack || ShovelKid.IsFlipped);
        Assert.NotNull(Game.Ground.GetTile(new Vector3Int(0, -1, 0)));
        Assert.True(Game.Kid.transform.position.y > 0);
    }

    [Fact]
    public void MilestonesOnlyRiseAndHellGrantsTheRocketPack()
    {
        DigToHell();
        Assert.Equal(AccomplishmentEnum.SAWHELL, ShovelKid.Accomplishment);
        Assert.True(ShovelKid.HasRocketPack);
        Assert.Contains("SFX_HellLoop", MasterAudio.playing);
        Game.Play("300");
        // Above -9 the kid has passed back through lower milestone boxes, yet the milestone stays
        // SAWHELL. The kid has left the HELL band, so its loop stops.
        Assert.True(Game.Kid.transform.position.y > -9);
        Assert.Equal(AccomplishmentEnum.SAWHELL, ShovelKid.Accomplishment);
        Assert.DoesNotContain("SFX_HellLoop", MasterAudio.playing);
    }

    [Fact]
    public void HellFlipsOncePerCrossingAndMirrorsControls()
    {
        DigToHell();
        Game.Play("80");
        // When flipped, the kid is turned 180 degrees with gravity reversed, so MoveHorizontal=1
        // moves left and a dig aimed right points at 270.
        Assert.Equal(180, Game.Kid.transform.eulerAngles.z);
        Assert.Equal(-1, Body.gravityScale);
        Game.Play("1 MoveHorizontal");
        Assert.True(Game.Kid.transform.position.x < 0.5f);
        Game.Play("1 Dig AimHorizontal=1");
        Assert.Equal(270, Tools().Last().transform.eulerAngles.z);

        Game.Play("8");
        float outOfHell = Game.Kid.transform.position.y;
        Game.Play("70 Jump");
        Assert.True(Game.Kid.transform.position.y < outOfHell);
        Assert.False(ShovelKid.IsFlipped);
        Game.Play("40");
        // These y values bracket the top of HELL at -24: the kid is first above -23.5, then below
        // -23.6, and IsFlipped stays false.
        Assert.True(Game.Kid.transform.position.y > -23.5f);
        Game.Play("60");
        Assert.True(Game.Kid.transform.position.y < -23.6f);
        Assert.False(ShovelKid.IsFlipped);
    }

    [Fact]
    public void FriendTypesItsRemarkOnceAndHidesIt()
    {
        Game.Play("30 MoveHorizontal");
        string said = Game.Friend.dialogTextField.text;
        Assert.True(Game.Friend.textFieldGO.activeSelf);
        // Assert.StartsWith takes the expected prefix first, so the text typed so far must be a
        // prefix of the remark.
        Assert.StartsWith(said, Game.Friend.wordsNOTHING);
        Game.Play("40 MoveHorizontal=-1");
        Assert.Equal(Game.Friend.wordsNOTHING, Game.Friend.dialogTextField.text);
        // One chatter sound per typed character gives 13 for "Dig to China!".
        Assert.Equal(Game.Friend.wordsNOTHING.Length, MasterAudio.playing.Count(s => s == "SFX_Chatter"));
        Game.Play("500");
        Assert.False(Game.Friend.textFieldGO.activeSelf);
    }
}
