/*
 * Builds each script on a bare object with Make, or as a template for a prefab field with Prefab.
 * It then advances the engine host by frames and checks the positions, scales, rotations, colours
 * and velocities that result. Each fact runs several components one after another in the same
 * world. Fields that the inspector would fill are set with EngineHost.SetField. Destruction is
 * checked only after a frame, because Unity's Destroy takes effect at the end of the frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

/// <summary>The scripts that the game scene does not hold, each on its own object as a scene would make it.</summary>
public class ComponentTests : SceneTest
{
    /// <summary>
    /// The position and a MeshRenderer are in place before T is added, so T's Awake, which runs
    /// inside AddComponent, already sees them, and Alpha has a material to read.
    /// </summary>
    static T Make<T>(string name, Vector3 position = default(Vector3)) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Objects made this way go into prefab fields, and copies made from them are expected to be
    /// named with a "(Clone)" suffix, as the Explosion check shows.
    /// </summary>
    static GameObject Prefab<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        EngineHost.MarkPrefab(go);
        go.AddComponent<MeshRenderer>();
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Advances time in fixed steps: for example, 30 frames of 0.02 s cover 0.6 s.
    /// </summary>
    static void Frames(int count, float length)
    {
        for (int i = 0; i < count; i++) EngineHost.RunFrame(length);
    }

    static float Alpha(Component c) { return c.GetComponent<Renderer>().material.color.a; }

    [Fact]
    public void EffectsReachTheirEndAndTheirPlayersMakeAndRemoveThem()
    {
        var coin = Make<CoinGetEffect>("CoinGetEffect");
        var explosion = Make<ExplosionEffect>("ExplosionEffect");
        var shadow = Make<ShadowEffect>("ShadowEffect");
        // After 1.2 s the effects must sit exactly on their end values, not merely near them.
        Wait(1.2f);
        Assert.Equal(new Vector3(2.8f, 1, 2.8f), coin.transform.localScale);
        Assert.Equal(0f, Alpha(coin));
        Assert.Equal(new Vector3(0.25f, 1, 0.25f), explosion.transform.localScale);
        Assert.Equal(0f, Alpha(explosion));
        Assert.Equal(new Vector3(0.1f, 1, 0.1f), shadow.transform.localScale);

        var shadows = Make<ShadowEffectManager>("ShadowEffectManager");
        EngineHost.SetField(shadows, "shadowObjectPrefab", Prefab<ShadowEffect>("Shadow"));
        EngineHost.SetField(shadows, "explosionPrefab", Prefab<ExplosionEffect>("Explosion"));
        shadows.Play();
        // After Play, 30 frames of 0.02 s should leave 31 effects, one more than the number of
        // frames, and exactly one of them is an Explosion clone at height 0.5.
        Frames(30, 0.02f);
        Assert.Equal(31, shadows.shadowEffects.Count);
        Assert.Single(shadows.shadowEffects, e => e.name == "Explosion(Clone)" && e.transform.position.y == 0.5f);
        // The list is copied before Destroy, so the check looks at the objects themselves whatever
        // Destroy does to the manager's list.
        var made = shadows.shadowEffects.ToList();
        shadows.Destroy();
        // After the frame, a destroyed Unity object compares equal to null, which is what the
        // lambda tests.
        Program.Frame();
        Assert.All(made, e => Assert.True(e == null));

        var player = Make<CoinEffectPlayer>("CoinEffectPlayer");
        EngineHost.SetField(player, "coinGetEffectPrefab", Prefab<CoinGetEffect>("CoinGet"));
        // The effect keeps the x and z set here but is placed at height 0.5, so (1, 3, 2) becomes
        // (1, 0.5, 2).
        player.SetPosition(new Vector3(1, 3, 2));
        player.Play();
        var effect = player.coinEffects.Single();
        Assert.Equal(new Vector3(1, 0.5f, 2), effect.transform.position);
        player.Destroy();
        Program.Frame();
        Assert.True(effect == null);

        var gate = Make<GateScoreController>("GateScore", new Vector3(0, 1, 0));
        Wait(1.1f);
        // The gate score rises from y 1 to 1.5 and fades to alpha 0, then its object is gone 0.5 s
        // later.
        Assert.Equal(1.5f, gate.transform.position.y, 4);
        Assert.Equal(0f, Alpha(gate));
        Wait(0.5f);
        Assert.True(gate == null);

        var banner = Make<StageClearUI>("StageClearUI");
        Program.Frame();
        Assert.InRange(banner.transform.position.x, -540f, -500f);
        Wait(2f);
        Assert.Equal(540f, banner.transform.position.x);
    }

    [Fact]
    public void MovingPartsTurnFollowSwayAndPush()
    {
        var coin = Make<CoinController>("Coin");
        coin.CoinEffect = new GameObject("CoinEffect");
        Wait(1f);
        Assert.Equal(90f, coin.transform.rotation.eulerAngles.z, 1);
        var effect = coin.CoinEffect;
        UnityEngine.Object.Destroy(coin.gameObject);
        Program.Frame();
        Program.Frame();
        Assert.True(effect == null);

        var target = new GameObject("Player");
        var camera = Make<CameraController>("Camera");
        EngineHost.SetField(camera, "target", target);
        target.transform.position = new Vector3(5, 0, 20);
        Program.Frame();
        // The camera keeps height 2.2 and sits 9.8 behind the target in z: a target z of 20 gives
        // 10.2 and a target z of 0 gives -9.8.
        Assert.Equal(new Vector3(0.5f, 2.2f, 10.2f), camera.transform.position);
        target.transform.position = new Vector3(-30, 0, 0);
        Program.Frame();
        Assert.Equal(new Vector3(-1f, 2.2f, -9.8f), camera.transform.position);

        var sway = Make<MovingHorizontal>("Moving", new Vector3(2, 0, 0));
        sway.SetLevel(5);
        Frames(11, Program.FrameTime);
        // At level 5, eleven frames should put the object at 2 plus sin 35°, about 2.5736.
        Assert.Equal(2 + Math.Sin(35 * Math.PI / 180), sway.transform.position.x, 4);

        var bar = new GameObject("PointerBar");
        var pointer = new GameObject("Pointer", typeof(RectTransform));
        EngineHost.SetField(bar.AddComponent<PointerUI>(), "pointer", pointer);
        var xs = new List<float>();
        // 130 frames are sampled so the pointer reaches both ends of its sweep, about -292 and
        // about 308.
        for (int i = 0; i < 130; i++)
        {
            Program.Frame();
            xs.Add(pointer.GetComponent<RectTransform>().anchoredPosition.x);
        }
        Assert.InRange(xs.Min(), -292.01f, -291f);
        Assert.InRange(xs.Max(), 307f, 308.01f);

        var slopes = Make<Stage7SlopeParent>("Stage7");
        var left = new GameObject("SlopeLeft");
        var right = new GameObject("SlopeRight");
        EngineHost.SetField(slopes, "slopeLeft", left);
        EngineHost.SetField(slopes, "slopeRight", right);
        Wait(2f);
        Assert.Equal(0f, left.transform.rotation.eulerAngles.z, 1);
        Wait(2f);
        Assert.Equal(20f, left.transform.rotation.eulerAngles.z, 0);
        Assert.Equal(340f, right.transform.rotation.eulerAngles.z, 0);
        Wait(2f);
        // Mathf.Repeat(z + 1, 360) - 1 turns an angle just under 360 into a small negative one.
        // For example, 359.6 becomes 0.6 - 1 = -0.4, so a level slope compares to 0 from either
        // side.
        Assert.Equal(0f, Mathf.Repeat(left.transform.rotation.eulerAngles.z + 1, 360) - 1, 0);

        var spinner = new GameObject("Spinner");
        spinner.AddComponent<Rigidbody>().useGravity = false;
        spinner.AddComponent<AutoRotation>();
        Wait(1f);
        // -0.2 rad wrapped into 0..360 gives 360 - 11.46 = 348.54, checked to whole degrees.
        Assert.Equal(360 - 0.2f * Mathf.Rad2Deg, spinner.transform.rotation.eulerAngles.z, 0);

        var trampoline = Make<Trampoline>("Trampoline");
        trampoline.gameObject.AddComponent<SphereCollider>();
        var ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0, 1.5f, 0);
        ball.AddComponent<SphereCollider>();
        var body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, -3, 0);
        Wait(0.2f);
        // With gravity off, the ball moves down at 3 until it reaches the trampoline. After 0.2 s
        // its vertical velocity must be -1.
        Assert.Equal(-1f, body.velocity.y, 4);

        var wheel = Make<ExampleWheelController>("Wheel");
        wheel.gameObject.AddComponent<Rigidbody>().useGravity = false;
        wheel.acceleration = 50;
        wheel.motionVectorRenderer = wheel.GetComponent<Renderer>();
        EngineHost.SetKey(KeyCode.UpArrow, true);
        Wait(1f);
        var spin = wheel.GetComponent<Rigidbody>().angularVelocity.x;
        Assert.InRange(spin, -50f, -48f);
        // The wheel's own renderer serves as the motion-vector renderer.
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")));
    }

    [Fact]
    public void LibraryHelpersKeepTheirRules()
    {
        EngineHost.RegisterShader("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        // The material gets a fixed name and is cached. A shader that was never registered throws,
        // and after Dispose and a frame the old material is destroyed and Get builds a new one.
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));
        factory.Dispose();
        Program.Frame();
        Assert.True(bloom == null);
        Assert.NotSame(bloom, factory.Get("Hidden/Post FX/Bloom"));

        var lockButton = new GameObject("LockButton").AddComponent<LockButton>();
        var priceImage = new GameObject("PriceImage");
        var price = new GameObject("Price").AddComponent<Text>();
        EngineHost.SetField(lockButton, "priceImage", priceImage);
        EngineHost.SetField(lockButton, "priceText", price);
        lockButton.Disable();
        Assert.False(priceImage.activeSelf);
        Assert.False(price.enabled);

        var stack = new List<int> { 1 };
        // Push, Peek and Pop work at the end of the list, as at the top of a stack.
        stack.Push(2);
        Assert.Equal(2, stack.Peek());
        Assert.Equal(2, stack.Pop());
        Assert.Equal(new[] { 1 }, stack);
        stack.Pop();
        // Both Pop and GetRandom throw ArgumentOutOfRangeException on the now empty list.
        Assert.Throws<ArgumentOutOfRangeException>(() => stack.Pop());
        Assert.Throws<ArgumentOutOfRangeException>(() => stack.GetRandom());

        var numbers = Enumerable.Range(0, 20).ToArray();
        // Shuffle returns the very array it was given, and the array still holds the values 0 to
        // 19.
        Assert.Same(numbers, numbers.Shuffle());
        Assert.Equal(Enumerable.Range(0, 20), numbers.OrderBy(n => n));
        Assert.Contains(numbers.GetRandom(), numbers);
        Assert.Throws<IndexOutOfRangeException>(() => new int[0].GetRandom());
    }
}
