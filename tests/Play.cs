using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes that the example builds as its host does: loads, clicks, touches, frames.
public abstract class Play
{
    static Play()
    {
        Scenes.Register();
    }

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    // Loads a scene; `before` runs after it is built and before its scripts start.
    protected static void Load(string scene, System.Action before = null)
    {
        SceneManager.LoadSceneAsync(scene);
        Engine.Frame();
        before?.Invoke();
        Engine.Frame();
    }

    // Loads Level_1 with the given role taking the first turn.
    protected static GameManager LoadLevel(int firstAttacker)
    {
        Load("Level_1", () =>
        {
            Find<GameManager>().mRandomAttackID = true;
            Find<GameManager>().mAttackID = firstAttacker;
        });
        return Find<GameManager>();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Named(string name) => Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Click(string name)
    {
        Named(name).GetComponent<Button>().onClick.Invoke();
        Engine.Frame();
    }

    // A finger down at screen x, held for the given frames, then lifted.
    protected static void Touch(float x, int heldFrames)
    {
        Input.Press(x, 540);
        Engine.Frame();
        for (int i = 0; i < heldFrames; i++)
        {
            Engine.Frame();
        }
        Input.Lift(x);
        Engine.Frame();
    }

    protected static string Output(System.Action run)
    {
        TextWriter old = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            System.Console.SetOut(old);
        }
        return output.ToString();
    }

    // A shot from the level's prefab, put beside the target and fired at it.
    protected static ProjectileScript Shoot(string target, float dx)
    {
        GameObject shot = Object.Instantiate(Find<RoleControlScript>().mFire);
        shot.transform.position = Named(target).transform.position + new Vector3(dx, 0, 0);
        ProjectileScript script = shot.GetComponent<ProjectileScript>();
        script.Fire(new Vector2(dx > 0 ? -0.5f : 0.5f, 0));
        Engine.Run(0.1f);
        return script;
    }

    protected static Bullet ShootBullet(Vector3 at, Vector2 direction)
    {
        GameObject bullet = Object.Instantiate(Find<RoleFire>().mFire);
        bullet.transform.position = at;
        bullet.GetComponent<Bullet>().Fire(direction);
        return bullet.GetComponent<Bullet>();
    }

    protected static float Angle(string name) => Named(name).transform.eulerAngles.z;
}
