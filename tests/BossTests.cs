using System.Linq;
using UnityEngine;
using Xunit;
using static Level;

// The boss, cannons and spike traps.
public class BossTests : SceneTest
{
    static string Shots() => string.Join(" ", Object.FindObjectsOfType<meteor>().Select(m => m.name.Replace("(Clone)", "")));

    [Fact]
    public void BossFiresGreyThenBlackMeteorsAndPatrolsBetweenTheEdges()
    {
        boss b = Boss();
        b.timeTillSpawn = 0.1f;
        Assert.True(StepUntil(() => Shots() == "grey"));
        Assert.True(GameObject.Find("spit").GetComponent<AudioSource>().isPlaying);
        Assert.True(StepUntil(() => Shots() == "grey black"));
        Step();
        Assert.Equal(new Vector2(0, -30), GameObject.Find("black(Clone)").GetComponent<Rigidbody2D>().velocity);

        Assert.Equal(new Vector2(5, 0), b.GetComponent<Rigidbody2D>().velocity);
        Assert.True(StepUntil(() => b.GetComponent<Rigidbody2D>().velocity.x < 0));
        Assert.Equal(7, b.transform.position.x, 0);
    }

    [Fact]
    public void HitsRaiseThePhaseAndTheThirdExplodesFreezesAndRemovesIt()
    {
        boss b = Boss();
        Step();
        b.gameObject.SendMessage("OnTriggerEnter2D", Hit("Player"));
        Assert.Equal(0, b.phase);
        b.gameObject.SendMessage("OnTriggerEnter2D", Hit());
        b.gameObject.SendMessage("OnTriggerEnter2D", Hit());
        Assert.Equal(2, b.GetComponent<Animator>().GetInteger("phase"));
        Assert.Equal(32, b.speed);
        Assert.Contains(GameObject.Find("bossHit").GetComponents<AudioSource>(), s => s.isPlaying);

        b.gameObject.SendMessage("OnTriggerEnter2D", Hit());
        Assert.True(GameObject.Find("explode").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, b.GetComponent<Rigidbody2D>().constraints);
        Vector3 at = b.transform.position;
        Step(30);
        Assert.Equal(at, b.transform.position);
        Assert.True(b);
        Step(10);
        Assert.True(b == null);
    }

    static greyCannon Cannon()
    {
        Obj("canonFireSounds", typeof(AudioSource));
        var cannon = Obj("cannon", typeof(Animator), typeof(greyCannon)).GetComponent<greyCannon>();
        cannon.spawnpoint = cannon.transform;
        cannon.interObjectGrey = Meteor("grey");
        cannon.interObjectBlack = Meteor("black");
        cannon.timeTillSpawn = 0.1f;
        return cannon;
    }

    [Theory]
    [InlineData(-1, "black black black")]
    [InlineData(0, "grey grey grey")]
    [InlineData(3, "grey grey black")]
    public void BlackshotChoosesTheColourOfEachShot(float blackshot, string shots)
    {
        greyCannon cannon = Cannon();
        cannon.blackshot = blackshot;
        Assert.True(StepUntil(() => Object.FindObjectsOfType<meteor>().Length == 3));
        Assert.Equal(shots, Shots());
        Assert.Equal(shots.EndsWith("black"), cannon.GetComponent<Animator>().GetBool("isBlack"));
    }

    [Fact]
    public void CannonFiresAlongItsUpAxisAndStopsForGoodWhenTheBossIsGone()
    {
        GameObject bossObject = Obj("boss", typeof(Animator));
        greyCannon cannon = Cannon();
        cannon.bossLevel = true;
        cannon.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
        Assert.True(StepUntil(() => Shots() == "grey"));
        Step();
        Assert.Equal(-30, GameObject.Find("grey(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);

        Object.Destroy(bossObject);
        Step(100);
        Assert.False(cannon.fire);
        Assert.Equal(1, Object.FindObjectsOfType<meteor>().Length);
    }

    [Fact]
    public void RandomCannonShortensItsIntervalWithEachBossPhase()
    {
        var phase = Obj("boss", typeof(Animator)).GetComponent<Animator>();
        greyCannon cannon = Cannon();
        cannon.random = true;
        cannon.timeTillSpawn = 3;
        Step();
        phase.SetInteger("phase", 1);
        Step();
        phase.SetInteger("phase", 2);
        Assert.True(StepUntil(() => Object.FindObjectsOfType<meteor>().Length == 3));
        Step(75);
        Assert.Equal(4, Object.FindObjectsOfType<meteor>().Length);
    }

    [Fact]
    public void SpikeWaitsRisesToTheWarningDropsReturnsAndGoesHomeWithoutTheBoss()
    {
        var phase = Obj("boss", typeof(Animator)).GetComponent<Animator>();
        var trap = Obj("spikes", typeof(spikeTrapLongRight)).GetComponent<spikeTrapLongRight>();
        trap.spikeLeft = trap.spikeRight = Obj("spikeStart").transform;
        trap.warningPoint = 1;
        trap.endPoint = -2;
        Transform spikes = trap.transform;
        Step(245);
        Assert.Equal(0, spikes.position.y);
        Assert.True(StepUntil(() => spikes.position.y == 1, 300));
        for (int p = 1; p <= 3; p++)
        {
            phase.SetInteger("phase", p);
            Step(30);
        }
        Assert.Equal(1, spikes.position.y);
        Assert.True(StepUntil(() => spikes.position.y < -1.8f, 45));
        Assert.True(StepUntil(() => spikes.position.y == 0, 40));
        Assert.False(trap.moving);

        Step(95);
        Assert.Equal(0, spikes.position.y);
        Assert.True(StepUntil(() => spikes.position.y > 0, 10));
        Object.Destroy(phase.gameObject);
        Assert.True(StepUntil(() => spikes.position.y == 0, 20));
        Step(600);
        Assert.Equal(0, spikes.position.y);
    }
}
