/*
 * Each test opens a scene with Open, builds or looks up objects by hand, and steps time with
 * Host.Run or a single Engine.Frame. It then checks the positions, counts and enabled flags that
 * the scripts changed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// Scripts that only a scene or the engine calls, driven as the engine drives them.
public class EngineCalledTests
{
    [Fact]
    public void MapIconsFollowTheirOwnersClampedToTheMap()
    {
        Open(GameConstants.GamePlayScene);
        Host.Run(0.1f);
        Image icon = GameObject.Find("PlayerIcon").GetComponent<Image>();
        GameObject owner = new GameObject("Owner"), other = new GameObject("Other");
        owner.transform.position = new Vector3(50, 0, 0);
        MapManager.RegisterMapObject(owner, icon);
        MapManager.RegisterMapObject(other, icon);
        // Registering hands back a copy of the icon, not the icon itself, and owner's entry comes
        // first in mapObjs.
        Image copy = MapManager.mapObjs[0].mapIcon;
        Assert.NotSame(icon, copy);
        Host.Run(0.1f);
        Assert.Equal(new Vector3(200, 100, 0), copy.transform.position);
        Assert.Equal("MapCanvas", copy.transform.parent.gameObject.name);
        // Far positions pin the icon to the map's edges, and the expected values bound x to
        // 50..250 and y to 50..150.
        owner.transform.position = new Vector3(1000, -1000, 0);
        Host.Run(0.1f);
        Assert.Equal(new Vector3(250, 50, 0), copy.transform.position);
        owner.transform.position = new Vector3(-1000, 1000, 0);
        Host.Run(0.1f);
        Assert.Equal(new Vector3(50, 150, 0), copy.transform.position);
        // Removing owner destroys its copy and drops its entry, so the icon registered for other
        // moves to index 0.
        MapManager.RemoveMapObject(owner);
        Assert.False(copy);
        Assert.True(MapManager.mapObjs[0].mapIcon);
        Assert.Single(MapManager.mapObjs);
    }

    [Fact]
    public void ParticlesAboveMaxEnergySplashAndEnd()
    {
        Open(GameConstants.MainMenuScene);
        GameObject splash = new GameObject("SplashPrefab");
        ParticleEmitter emitter = new GameObject("Water", typeof(ParticleEmitter)).GetComponent<ParticleEmitter>();
        emitter.maxEnergy = 1;
        // Only the first particle's energy is above maxEnergy, and the one equal to 1 stays, so
        // three particles become two and one splash is cloned at (1, 2, 3).
        emitter.particles = new Particle[]
        {
            new Particle { position = new Vector3(1, 2, 3), energy = 1.01f },
            new Particle { energy = 1 },
            new Particle { energy = 0.5f }
        };
        emitter.gameObject.AddComponent<SplashScript_Legacy>().splash = splash.transform;
        Engine.Frame(0.1f);
        GameObject copy = GameObject.Find("SplashPrefab(Clone)");
        Assert.Equal(new Vector3(1, 2, 3), copy.transform.position);
        Assert.Equal(2, emitter.particleCount);
        // Half a second later the splash copy is gone, and no further particle has been removed.
        Host.Run(0.5f);
        Assert.False(copy);
        Assert.Equal(2, emitter.particleCount);
    }

    [Fact]
    public void AnimationEventTurnsTheAnimatorOff()
    {
        Open(GameConstants.MainMenuScene);
        GameObject rider = new GameObject("Rider", typeof(Animator), typeof(DisableAnimation));
        rider.SendMessage("DisableMeAnim");
        Assert.False(rider.GetComponent<Animator>().enabled);
    }
}
