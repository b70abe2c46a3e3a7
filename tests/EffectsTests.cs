/*
 * Checks the game screen's effects and camera control by running frames with Engine.Step and
 * reading positions, scales, light and mesh data at set frame counts. It covers the bullet's push
 * and removal, timed removal, the flash, the wave and line meshes, the beam colour and mouse look.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// A title screen is built first, as in play, before the game screen replaces it.
    /// </summary>
    static GameScreen Game()
    {
        Host.NewData();
        Host.Title();
        return Host.Game();
    }

    [Fact]
    public void A_bullet_is_pushed_once_along_z_and_is_removed_by_a_hit_on_anything_but_a_bullet()
    {
        GameScreen game = Game();
        // With nine digits of precision only a push of exactly 1e-6 passes; it is unchanged three
        // frames later, so nothing is added per frame.
        Assert.Equal(1e-6f, game.Bullet.velocity.z, 9);
        Engine.Step(3);
        Assert.Equal(1e-6f, game.Bullet.velocity.z, 9);
        Assert.Equal(0f, game.Bullet.velocity.x + game.Bullet.velocity.y);

        var other = new GameObject("OtherBullet") { tag = "Bullet" };
        game.Bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(other));
        Engine.Step(1);
        // A Unity Object converts to false once destroyed, so this asserts the bullet survived the
        // hit from another Bullet-tagged object.
        Assert.True(game.Bullet);

        game.Bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Target")));
        Engine.Step(1);
        Assert.False(game.Bullet);
        // The private static field messeage of VibemanState is read by reflection and holds "9"
        // after the hit.
        Assert.Equal("9", typeof(VibemanState).GetField("messeage", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
    }

    [Fact]
    public void AutoDestroy_removes_its_object_after_DestroyTime_seconds()
    {
        GameScreen game = Game();
        // Counting the frame Host.Game runs, the spark is still there after 95 frames and gone by
        // 105.
        Engine.Step(94);
        Assert.True(game.Spark);
        Engine.Step(10);
        Assert.False(game.Spark);
    }

    [Fact]
    public void Flash_grows_eases_shrinks_with_its_light_and_is_removed()
    {
        Host.NewData();
        Host.Title();
        // The game screen is built with no frame run, so the counts below start from the flash's
        // first frame.
        Engine.Clear();
        Flash flash = Screens.BuildGameScreen().Flash;
        flash.MaxSize = 2;
        Light light = flash.GetComponent<Light>();

        Engine.Step(5);
        // After 5 frames the scale is 1.2 and the light 0.12, after 9 the scale is 0.2, and by 12
        // the flash is destroyed.
        Assert.Equal(1.2f, flash.transform.localScale.x, 4);
        Assert.Equal(0.12f, light.intensity, 4);
        Engine.Step(4);
        Assert.Equal(0.2f, flash.transform.localScale.y, 4);
        Assert.True(flash);
        Engine.Step(3);
        Assert.False(flash);
    }

    [Fact]
    public void The_wave_makes_an_inner_ring_at_ground_and_an_outer_ring_at_height()
    {
        GameScreen game = Game();
        // Vertices come in pairs at one angle: even indices on the ground ring of radius 1, odd
        // ones on the ring of radius 2 at height 1.
        Vector3[] v = game.Wave.mesh.vertices;
        for (int i = 0; i < v.Length; i += 2)
        {
            Assert.Equal(1f, RadiusOf(v[i]), 4);
            Assert.Equal(0f, v[i].y);
            Assert.Equal(2f, RadiusOf(v[i + 1]), 4);
            Assert.Equal(1f, v[i + 1].y);
            Assert.Equal(v[i].x * 2, v[i + 1].x, 4);
        }
    }

    static float RadiusOf(Vector3 v) => (float)System.Math.Sqrt(v.x * v.x + v.z * v.z);

    [Fact]
    public void The_line_mesh_is_a_strip_of_SplitMesh_quads()
    {
        GameScreen game = Game();
        // One quad: vertices half a unit either side of the centre, from z 0 to 1, with uv x along
        // the length and uv y across.
        Mesh one = game.Line.sharedMesh;
        Assert.Equal("MyLineMesh", one.name);
        Assert.Equal(new[] { -0.5f, 0.5f, -0.5f, 0.5f }, one.vertices.Select(p => p.x));
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, one.vertices.Select(p => p.z));
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, one.uv.Select(p => p.x));
        Assert.Equal(new[] { 0f, 1f, 0f, 1f }, one.uv.Select(p => p.y));
        Assert.Equal(new[] { 0, 2, 1, 2, 3, 1 }, one.triangles);

        var two = new GameObject("Beam2");
        two.AddComponent<MeshFilter>();
        two.AddComponent<Create_MyLineMesh>().SplitMesh = 2;
        Engine.Step(1);
        Mesh mesh = two.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(new[] { 0, 2, 1, 2, 3, 1, 2, 4, 3, 4, 5, 3 }, mesh.triangles);
        // Each quad is one unit long, so two reach z 2, while uv x spans the whole length: 0, 0.5,
        // 1; each further quad's triangles repeat the first's with indices two higher.
        Assert.Equal(new[] { 0f, 0f, 1f, 1f, 2f, 2f }, mesh.vertices.Take(6).Select(p => p.z));
        Assert.Equal(new[] { 0f, 0f, 0.5f, 0.5f, 1f, 1f }, mesh.triangles.Distinct().OrderBy(i => i).Select(i => mesh.uv[i].x));
    }

    [Fact]
    public void GetUI_colours_the_shooters_beam()
    {
        GameScreen game = Game();
        Assert.Equal(new Color(1.1f, 0.1f, 0.1f, 0f), game.Beam.BeamColor);
    }

    [Fact]
    public void MouseLook_turns_by_the_mouse_with_pitch_clamped_in_each_axis_mode()
    {
        GameScreen game = Game();
        Transform camera = game.Camera.transform;
        Assert.True(game.Camera.GetComponent<Rigidbody>().freezeRotation);

        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", 1);
        Engine.Step(1);
        // Each frame turns 15 degrees per unit of axis: yaw 15, and pitch -15, which reads as 345.
        Assert.Equal(new Vector3(345, 15, 0), camera.localEulerAngles);
        Engine.Step(9);
        // After ten frames yaw is 150, while pitch stops at -60, which reads as 300.
        Assert.Equal(new Vector3(300, 150, 0), camera.localEulerAngles);

        game.Camera.axes = MouseLook.RotationAxes.MouseX;
        Engine.Step(2);
        Assert.Equal(new Vector3(300, 180, 0), camera.localEulerAngles);

        game.Camera.axes = MouseLook.RotationAxes.MouseY;
        Input.SetAxis("Mouse Y", -1);
        Engine.Step(10);
        // With Mouse Y at -1, pitch climbs 15 a frame from -60 and stops at 60; yaw stays at 180.
        Assert.Equal(new Vector3(60, 180, 0), camera.localEulerAngles);
        // Input axes are static, so they are set back to zero for the tests that follow.
        Input.SetAxis("Mouse X", 0);
        Input.SetAxis("Mouse Y", 0);
    }
}
