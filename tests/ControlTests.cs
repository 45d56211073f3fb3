/*
 * Drives input through the test host, which sets simulated mouse buttons, keys and axes and steps
 * frames with Host.Frame. The tests then check the camera, selection, move orders, menu, pause and
 * song choice. The helpers differ in frames: Drag spends one frame each on press, move and
 * release, while RightClick and Press release without a frame, so the release shows only in the
 * caller's next frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlTests
{
    private static void Drag(Vector3 from, Vector3 to)
    {
        Host.SetMousePosition(from);
        Host.PressMouse(0);
        Host.Frame();
        Host.SetMousePosition(to);
        Host.Frame();
        Host.ReleaseMouse(0);
        Host.Frame();
    }

    private static void RightClick(Vector3 at)
    {
        Host.SetMousePosition(at);
        Host.PressMouse(1);
        Host.Frame();
        Host.ReleaseMouse(1);
    }

    private static void Press(KeyCode key)
    {
        Host.PressKey(key);
        Host.Frame();
        Host.ReleaseKey(key);
    }

    private static void Click(string button)
    {
        Host.Click(GameObject.Find(button).GetComponent<Button>());
    }

    // The player's cell sits under the camera, at the middle of the 800×600 screen.
    private static Cell SelectPlayer(LevelManager level)
    {
        // The 100-pixel box from (350, 250) to (450, 350) surrounds the screen centre (400, 300).
        Drag(new Vector3(350, 250, 0), new Vector3(450, 350, 0));
        return level.units.cellFaction[1][0];
    }

    [Fact]
    public void CameraPansAndZoomsWithinBoundsWhilePaused()
    {
        Scene.Load(7);
        Transform cam = Camera.main.transform;
        Vector3 start = cam.position;
        // Time is stopped so that the pans and zooms below show the camera still moves while
        // paused.
        Time.timeScale = 0;
        Host.SetAxis("Horizontal", 1);
        Host.Frame();
        Assert.True(cam.position.x > start.x);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Mouse ScrollWheel", 0.1f);
        Host.Frame();
        Assert.True(cam.position.z > start.z);
        Host.SetAxis("Mouse ScrollWheel", 0);
        float z = cam.position.z;
        Press(KeyCode.PageDown);
        Assert.True(cam.position.z < z);

        CameraMovement movement = cam.GetComponent<CameraMovement>();
        // CheckBounds clamps x and y to ±64 and z to -200 … -1, so (100, -65, 5) becomes (64, -64,
        // -1).
        Assert.Equal(new Vector3(64, -64, -1), movement.CheckBounds(new Vector3(100, -65, 5)));
        Assert.Equal(new Vector3(-64, 64, -200), movement.CheckBounds(new Vector3(-65, 100, -500)));
    }

    [Fact]
    public void LeftDragSelectsThePlayersCellsAndANewPressClearsThem()
    {
        LevelManager level = Scene.Load(7);
        Cell player = SelectPlayer(level);
        Assert.True(player.isSelected);
        Assert.Same(player.transform, player.selectionCircle.transform.parent);
        Assert.Equal(new Unit[] { player }, level.command.selectedObjects);

        // A new press on empty ground clears the selection and drops the selection circle.
        Drag(Vector3.zero, new Vector3(10, 10, 0));
        Assert.False(player.isSelected);
        Assert.Null(player.selectionCircle);
    }

    [Fact]
    public void RightClickSendsTheSelectionAndLeftCtrlQueues()
    {
        LevelManager level = Scene.Load(7);
        Cell player = SelectPlayer(level);
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(500, 300, 0));
        // This is where the click ray meets the z = 0 plane: t = -origin.z / direction.z. For
        // example, origin z = -20 with direction.z = 0.5 gives t = 40.
        Vector2 target = ray.origin + ray.direction * (-ray.origin.z / ray.direction.z);
        RightClick(new Vector3(500, 300, 0));
        Assert.Equal(target.x, player.movingToo.x, 3);
        Assert.Equal(target.y, player.movingToo.y, 3);

        // With LeftControl held, the second click is queued. movingToo keeps the first target
        // until the cell stands on it, and then one frame turns it toward the point at screen x
        // 300, left of the first.
        Host.PressKey(KeyCode.LeftControl);
        RightClick(new Vector3(300, 300, 0));
        Assert.Equal(target.x, player.movingToo.x, 3);
        player.transform.position = target;
        Host.Frame();
        Assert.True(player.movingToo.x < player.transform.position.x - 1);
    }

    [Fact]
    public void IdleKeyAndButtonFlipTheSelectedCellsAndTheLabel()
    {
        LevelManager level = Scene.Load(7);
        Cell player = SelectPlayer(level);
        Press(KeyCode.I);
        Assert.False(player.idleMovement);
        Assert.Equal("Wandering", LevelTests.Label("Idle Button"));
        Click("Idle Button");
        Assert.True(player.idleMovement);
        Assert.Equal("Idle", LevelTests.Label("Idle Button"));
    }

    [Fact]
    public void MenuShowsAndPausesResumeHidesItAndQuitEnds()
    {
        Scene.Load(7);
        CanvasGroup menu = Object.FindObjectOfType<Menu>().GetComponent<CanvasGroup>();
        // Resume while the menu is hidden leaves it hidden.
        Click("Resume Button");
        Assert.Equal(0, menu.alpha);
        Click("Menu Button");
        // Showing the menu makes it opaque and interactable and stops time, and Resume undoes all
        // three.
        Assert.Equal((1f, true, 0f), (menu.alpha, menu.interactable, Time.timeScale));
        Click("Resume Button");
        Assert.Equal((0f, false, 1f), (menu.alpha, menu.interactable, Time.timeScale));
        Click("Menu Button");
        Click("Quit Button");
        Assert.True(Host.quitRequested);

        // A fresh load checks that Escape alone also ends the game.
        Scene.Load(7);
        Press(KeyCode.Escape);
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void PauseKeysToggleTimeAloneAndTheMenuLeavesOtherScalesAlone()
    {
        Scene.Load(7);
        Menu menu = Object.FindObjectOfType<Menu>();
        Press(KeyCode.P);
        Assert.Equal((0f, 0f), (Time.timeScale, menu.GetComponent<CanvasGroup>().alpha));
        Press(KeyCode.Pause);
        Assert.Equal(1f, Time.timeScale);
        Time.timeScale = 0.5f;
        // The two calls show and then hide the menu. Afterwards time is back at the 0.5 set
        // before, not forced to 1.
        menu.SetVisible();
        menu.SetVisible();
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void ChoosingASongPlaysIt()
    {
        Scene.Load(7);
        SongList songs = Object.FindObjectOfType<SongList>();
        Dropdown dropdown = Object.FindObjectOfType<Dropdown>();
        Assert.Equal(songs.GetList().Select(clip => clip.name), dropdown.options.Select(option => option.text));
        // Setting value fires onValueChanged, and option 1 must start the clip named Mitosis.
        dropdown.value = 1;
        AudioSource source = songs.GetComponent<AudioSource>();
        Assert.Same(songs.GetSongByName("Mitosis"), source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void AnEmptyResourceListFallsBackToCells()
    {
        Host.Clear();
        GameObject go = new GameObject("HUD");
        // The object stays inactive while resources is emptied. Activating it runs DrawHUD's
        // start-up, which replaces the empty list with Cells.
        go.SetActive(false);
        DrawHUD hud = go.AddComponent<DrawHUD>();
        hud.resources = new string[0];
        go.SetActive(true);
        Assert.Equal(new[] { "Cells" }, hud.resources);
    }
}
