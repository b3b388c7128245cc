/*
 * Checks the screen's fixed controls: panel toggles, slide-out frames and their arrow, the help
 * book, full recovery, region music, clock lines, glyph rotation and camera, the give-item button,
 * network time and the trance. Most tests read scene state directly through GameObject.Find,
 * Transform positions and CanvasGroup values instead of printed text. Several skip NewGame and run
 * on the start screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests : Play
{
    Player P => Player.Instance;

    /// <summary>
    /// GameObject.Find returns only active objects, so a hidden panel stays active; its visibility
    /// is read from CanvasGroup alpha.
    /// </summary>
    static float Alpha(string panel) => GameObject.Find(panel).GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void TheFourPanelButtonsShowAndHideTheirPanels()
    {
        Assert.Equal(0, Alpha("BagPanel"));
        foreach (var (button, panel) in new[] { ("背包", "BagPanel"), ("技能", "SkillPanel"), ("人物", "StatePanel"), ("灵根", "LingenPanel") })
        {
            float before = Alpha(panel);
            Do("click " + button);
            // Alpha flips between 0 and 1, so after a toggle it equals 1 minus its earlier value.
            // Raycasts are blocked exactly while the panel shows.
            Assert.Equal(1 - before, Alpha(panel));
            Assert.Equal(Alpha(panel) == 1, GameObject.Find(panel).GetComponent<CanvasGroup>().blocksRaycasts);
            Do("click " + button);
            Assert.Equal(before, Alpha(panel));
        }
    }

    [Fact]
    public void TheSlideOutFramesSwingAcrossAndTurnTheArrow()
    {
        foreach (var (button, frame) in new[] { ("技能栏", "技能框"), ("菜单栏", "菜单框"), ("人物栏", "人物框"), ("怪物栏", "怪物框") })
        {
            Transform moved = GameObject.Find(frame).transform;
            Vector3 start = moved.localPosition;
            Do("click " + button);
            Assert.NotEqual(start, moved.localPosition);
            Assert.Equal(start.y, moved.localPosition.y);
            // The frame moves to the mirror of its x, within 2 units, at the same y: x = -300 ends
            // near 300.
            Assert.True(Math.Abs(moved.localPosition.x + start.x) <= 2);
            // The arrow turns to 270 degrees when the frame started on the left (x below 0), and
            // to 90 otherwise.
            Assert.Equal(start.x < 0 ? 270 : 90, GameObject.Find("箭头").transform.rotation.eulerAngles.z);
            Do("click " + button);
            Assert.Equal(start, moved.localPosition);
        }
    }

    [Fact]
    public void AttributeHelpOpensTheBookAndClosesIt()
    {
        string s = Do("click 属性提示", "show 书页");
        Assert.Contains("属性提示", s);
        Assert.Contains("灵动：决定躲避能力，看做是闪避值。", s);
        Assert.Equal(1, Alpha("书页"));
        Do("click 属性提示");
        Assert.Equal(0, Alpha("书页"));
    }

    [Fact]
    public void FullRecoveryFillsHpAndMp()
    {
        NewGame();
        P.currenthp = 10;
        P.currentneiyuan = 10;
        string s = Do("click 恢复");
        Assert.Contains($"你恢复了{CharacterPanel.Instance.TernalHp}点气血。", s);
        Assert.Contains($"你恢复了{CharacterPanel.Instance.TernalMp}点内元。", s);
        // Recovery sets hp and mp to exactly the TernalHp and TernalMp values it reported.
        Assert.Equal((CharacterPanel.Instance.TernalHp, CharacterPanel.Instance.TernalMp), (P.currenthp, P.currentneiyuan));
    }

    [Fact]
    public void MusicPlaysTheClipOfTheRegionUntilTurnedOff()
    {
        NewGame();
        AudioSource music = GameObject.Find("GameManager").GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Do("click 音乐");
        // Music stays off until toggled; the clip follows the region, 泥巴沟 at the start and 云外村 at
        // the village gate.
        Assert.Equal((true, "泥巴沟"), (music.isPlaying, music.clip.name));
        Do("click 田间小路", "click 山间小道", "click 石板桥", "click 村口");
        Assert.Equal("云外村", music.clip.name);
        Do("click 音乐");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void TheClockBatteryAndNetworkLinesShowAndTheClockTicks()
    {
        string s = Do("show 时间电量");
        // Requires a clock line of the form H:MM, a battery figure that may be negative, and one
        // of three network states, each on its own line.
        Assert.Matches(@"(?m)^\d+:\d\d\n当前手机电量:-?\d+\n当前网络状态:(当用户使用WiFi或网线时|当用户使用移动网络时|网络不可用状态)", s);
        Assert.Contains("当前系统时间:", Do("wait 60", "show 时间电量"));
    }

    [Fact]
    public void TheGlyphTurnsAndTheCameraFollowsThePlayer()
    {
        Transform glyph = GameObject.Find("符").transform;
        float before = glyph.rotation.eulerAngles.z;
        Do("wait 0.9");
        // Over 0.9 seconds z falls by about 90 degrees. Adding 360 before the modulo keeps the
        // result right across the wrap: from 10 to 280 gives (10 - 280 + 360) % 360 = 90.
        Assert.InRange((before - glyph.rotation.eulerAngles.z + 360) % 360, 89, 91);
        NewGame();
        Do("click 田间小路", "click 山间小道", "click 石板桥", "wait 5");
        Vector3 camera = Camera.main.transform.position;
        // Five seconds after the walk, the camera rests at (4, 2) once rounded.
        Assert.Equal((4, 2), (Math.Round(camera.x), Math.Round(camera.y)));
    }

    [Fact]
    public void TheGiveItemButtonGivesASkillAndAnItem()
    {
        game.Output();
        // Before a game starts, the bag and skill panels print nothing.
        Assert.Equal("", Do("show Allbagpart", "show SkillPanel").Trim());
        Do("click 获取物品", "click 获取物品", "click 获取物品", "click 获取物品", "click 获取物品");
        Assert.NotEqual("", Do("show Allbagpart").Trim());
        Assert.Contains("1层", Do("show SkillPanel"));
    }

    [Fact]
    public void TheNetworkTimeComesBackAsADate()
    {
        Do("wait 0.5");
        DateTime read = DateTime.Parse(Nettime.Instance.readtimetodata());
        DateTime saved = DateTime.Parse(Nettime.Instance.savetimetodata());
        // Both times come from the time server started by Play, so each must fall within two
        // minutes of now.
        Assert.InRange(read, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(2));
        Assert.InRange(saved, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(2));
        string s = Do("wait 0.5");
        Assert.Contains("读取完毕。", s);
        Assert.Contains("储存完毕。", s);
        string answer = Path.Combine(data, "time.txt");
        // The answer file takes the server's place, and readtimetodata must then equal GetTime
        // applied to the number after the equals sign.
        File.WriteAllText(answer, "0=1000000000");
        Nettime.Instance.timeurl = "file://" + answer;
        Assert.Equal(Nettime.Instance.GetTime("1000000000").ToString(), Nettime.Instance.readtimetodata());
    }

    [Fact]
    public void TheTranceTakesThePlayerToTheVoidAndBack()
    {
        NewGame();
        string s = Do("click 入神", "wait 0.1");
        Assert.Contains("唰——的一声，你身形一晃，落入了虚空法阵之中。", s);
        Assert.Contains("你来到了虚空界。", s);
        // The player lands at the position of 虚无法阵 with z lowered by 0.1.
        Assert.Equal(GameObject.Find("虚无法阵").transform.position - new Vector3(0, 0, 0.1f), P.transform.position);
        s = Do("click 出神", "wait 0.1");
        Assert.Contains("再度回到了现实的世界里。", s);
        Assert.Contains("你来到了泥巴沟。", s);
        // Leaving the trance returns the player to the fixed point (1, 4, -0.2).
        Assert.Equal(new Vector3(1, 4, -0.2f), P.transform.position);
    }
}
