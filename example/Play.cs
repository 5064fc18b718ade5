// The host's part of Unity while a scene runs: the frame loop, and what Unity's physics and animations would do
// (the ball's contacts with the pitch, ground, stumps, keeper, fielders and the triggers; the bowler's release
// and the shot's contact), and a player's taps and swipes.
using System;
using UnityEngine;

public enum Timing { Early, Perfect, Late }

public static class Play
{
    /// <summary>
    /// Seconds per simulated frame. Host.Step, the contact checks, the friction and Predicted's
    /// look-ahead all advance by this step.
    /// </summary>
    public const float Dt = 0.02f;
    /// <summary>
    /// Release and Contact are the delays in seconds from an animator bool being seen to the ball
    /// spawning or the shot's contact. Friction is the speed a ball rolling on the ground loses per
    /// second.
    /// </summary>
    const float Release = 0.8f, Contact = 0.15f, Friction = 4f;

    /// <summary>
    /// -1 means no release or contact is pending; otherwise each holds the Time.time at which it
    /// happens.
    /// </summary>
    static float s_ReleaseAt = -1f, s_ContactAt = -1f;
    /// <summary>
    /// The ball seen on the previous frame, its position then, and whether it is rolling on the
    /// ground. Contacts compares against these to find plane crossings and new balls.
    /// </summary>
    static Ball s_Ball;
    static Vector3 s_Last;
    static bool s_Grounded;

    /// A fresh start of the player on the Menu scene, saving into the given folder.
    public static void Start(string saveFolder, int seed)
    {
        // Host and IronSource are reset before seeding and before the save path and scene builder
        // are set. The pending timers and tracked ball are cleared so nothing carries over from an
        // earlier run.
        Host.Reset();
        IronSource.Reset();
        UnityEngine.Random.InitState(seed);
        Application.persistentDataPath = saveFolder;
        Host.SceneBuilder = Scenes.Build;
        s_ReleaseAt = s_ContactAt = -1f;
        s_Ball = null;
    }

    public static void Frames(float seconds)
    {
        for (float t = 0f; t < seconds; t += Dt) Frame();
    }

    /// Runs frames until done is true; false if seconds passed first.
    public static bool Until(Func<bool> done, float seconds)
    {
        // done is checked before each frame and once more after the time runs out, so a condition
        // met by the last frame still returns true. If done is already true, no frame runs.
        for (float t = 0f; t < seconds; t += Dt)
        {
            if (done()) return true;
            Frame();
        }
        return done();
    }

    public static void Frame()
    {
        // Scripts step first, so contacts and animation events act on the positions and animator
        // states that step produced.
        Host.Step(Dt);
        MatchScene m = Scenes.Match;
        // Returns on the Menu scene, and once the game manager is destroyed.
        if (m == null || !m.gameManager) return;
        Contacts(m);
        AnimationEvents(m);
    }

    /// A swipe across the screen in the shot's direction, as touches over two frames.
    public static void Swipe(BatsmanShot shot)
    {
        // Unit swipe directions for the eight shots, picked by the shot's enum value minus one.
        // Index 0 swipes straight up (0, 1), index 4 straight down, and index 2 to the left.
        float[] x = { 0f, -0.7f, -1f, -0.7f, 0f, 0.7f, 1f, 0.7f }, y = { 1f, 0.7f, 0f, -0.7f, -1f, -0.7f, 0f, 0.7f };
        int i = (int)shot - 1;
        var start = new Vector2(500f, 500f);
        Input.touches = new[] { new Touch { position = start, phase = TouchPhase.Began } };
        // The first touch begins at (500, 500) and this frame registers it before the touch ends
        // on the next.
        Frame();
        // The touch ends 200 pixels from the start; for index 2 it ends at (300, 500).
        Input.touches = new[] { new Touch { position = new Vector2(start.x + 200f * x[i], start.y + 200f * y[i]), phase = TouchPhase.Ended } };
        Frame();
        // Cleared so later frames see no touch.
        Input.touches = new Touch[0];
    }

    /// Tap to continue, then one ball: the shot swiped with that timing (None leaves it), until the ball is over.
    public static void Ball(BatsmanShot shot, bool power, Timing timing)
    {
        Bowl(shot, power, timing);
        Until(() => BallOver(Scenes.Match), 30f);
    }

    /// Tap to continue, then the ball bowled and the shot swiped with that timing (None leaves it).
    public static void Bowl(BatsmanShot shot, bool power, Timing timing)
    {
        MatchScene m = Scenes.Match;
        // Power is pressed before the tap is dismissed and bowling starts.
        if (power) m.ui.inputScreen.PowerShotClick();
        m.ui.tapToContinue.SetActive(false);
        m.gameManager.StartBowling();
        // Waits up to 10 s for the bowled ball to exist. AnimationEvents spawns it after the
        // bowler's release delay.
        Until(() => m.gameManager.Ball, 10f);
        if (shot != BatsmanShot.None)
        {
            float early = m.striker.earlyBallDistance;
            // With earlyBallDistance 7, Perfect swipes at 6.5 and Early at 8.5, farther out. The
            // Late case, (7 + 1) / 2, gives 4, closer to the bat.
            float wanted = timing == Timing.Perfect ? early - 0.5f : timing == Timing.Early ? early + 1.5f : (early + 1f) / 2f;
            // Looks ahead by the contact delay plus the two frames the swipe takes, so the
            // distance tested is the one at the moment of contact.
            Until(() => Predicted(m, Contact + 2f * Dt) <= wanted, 5f);
            Swipe(shot);
        }
    }

    public static bool BallOver(MatchScene m)
    {
        UIManager ui = m.ui;
        // True once the game waits for a tap before the next ball, when a result screen or the
        // one-more-chance offer shows, or when the game manager is gone.
        return !m.gameManager || ui.tapToContinue.activeSelf || ui.levelClearScreen.gameObject.activeSelf || ui.levelFailScreen.gameObject.activeSelf
            || ui.matchTieScreen.gameObject.activeSelf || ui.oneMoreChance.gameObject.activeSelf;
    }

    /// Where the ball will be after the given time, from its own motion, and its distance from the bat.
    static float Predicted(MatchScene m, float seconds)
    {
        // Steps a copy of the ball's position and velocity with the frame step, leaving the ball
        // itself untouched.
        Ball ball = m.gameManager.Ball;
        Vector3 p = ball.transform.position, v = ball.RigidBody.velocity;
        bool gravity = ball.RigidBody.useGravity;
        for (float t = 0f; t < seconds; t += Dt)
        {
            if (gravity) v += Physics.gravity * Dt;
            p += v * Dt;
            // A downward pass through y = 0 bounces the copy. It keeps 80% of the horizontal
            // speed, reflects the vertical speed scaled by bounciness, and has gravity from then
            // on.
            if (p.y <= 0f && v.y < 0f)
            {
                v = new Vector3(0.8f * v.x, -v.y * ball.PhysicMaterial.bounciness, 0.8f * v.z);
                gravity = true;
            }
        }
        return Vector3.Distance(p, m.bat.position);
    }

    static void Contacts(MatchScene m)
    {
        Ball ball = m.gameManager.Ball;
        // Nothing is checked before a ball exists or while it is inactive.
        if (!ball || !ball.gameObject.activeInHierarchy) return;
        Vector3 p = ball.transform.position, last = s_Last;
        // Stored before the new-ball check, so the next frame always compares against this
        // position.
        s_Last = p;
        // A new ball's first frame only records it. last still holds the previous ball's position
        // and would give false crossings.
        if (ball != s_Ball)
        {
            s_Ball = ball;
            s_Grounded = false;
            return;
        }
        Rigidbody body = ball.RigidBody;
        Collider ballCollider = ball.GetComponent<Collider>();

        // Example: falling at -5 m/s with bounciness 0.6, the ball rebounds at 3 and stays
        // airborne. A later landing at -1.5 rebounds at 0.9, under 1, so the ball is held on the
        // ground and rolls.
        if (p.y <= 0f)
        {
            Vector3 v = body.velocity;
            ball.transform.position = new Vector3(p.x, 0f, p.z);
            if (v.y < 0f) v.y = -v.y * ball.PhysicMaterial.bounciness;
            bool entering = !s_Grounded;
            s_Grounded = v.y < 1f;
            if (s_Grounded) v.y = 0f;
            body.velocity = v;
            bool onPitch = Mathf.Clamp(p.x, -1.5f, 1.5f) == p.x && Mathf.Clamp(p.z, -2f, 22f) == p.z;
            // Sent only on the frame the ball lands from the air: to the pitch inside x ±1.5 and z
            // -2 to 22, otherwise to the ground. Rolling sends nothing more.
            if (entering) ball.SendMessage("OnCollisionEnter", new Collision(onPitch ? m.pitch : m.ground));
        }
        if (s_Grounded)
        {
            float speed = body.velocity.magnitude;
            // Removes Friction * Dt = 0.08 m/s per frame along the velocity, so 10 becomes 9.92.
            // At 0.08 or less the ball stops.
            body.velocity = speed > Friction * Dt ? body.velocity * (1f - Friction * Dt / speed) : Vector3.zero;
        }

        if (Crossed(last.z, p.z, Scenes.WicketZ) && m.striker.Collider.enabled)
        {
            // Interpolates where the path met the wicket plane. From z -1.0 to -1.4 the fraction
            // is 0.2 / 0.4 = 0.5, the midpoint.
            Vector3 at = last + (p - last) * ((last.z - Scenes.WicketZ) / (last.z - p.z));
            // Within 0.2 of the centre line and below 0.75 high counts as hitting the stumps, and
            // both sides are told of the collision.
            if (Mathf.Clamp(at.x, -0.2f, 0.2f) == at.x && at.y < 0.75f)
            {
                m.wicket.SendMessage("OnCollisionEnter", new Collision(ballCollider));
                ball.SendMessage("OnCollisionEnter", new Collision(m.wicket));
                // If the hit made the ball inactive, no further checks run on it.
                if (!ball.gameObject.activeSelf) return;
            }
        }
        if (Crossed(last.z, p.z, Scenes.MissZ) && m.gameManager.missTrigger.enabled)
        {
            m.gameManager.missTrigger.SendMessage("OnTriggerEnter", ballCollider);
        }
        // A ball passing the keeper's plane within 3 of the centre line and below 3 high is
        // stopped.
        if (Crossed(last.z, p.z, Scenes.KeeperZ) && Math.Abs(p.x) < 3f && p.y < 3f)
        {
            body.velocity = Vector3.zero;
        }
        // Distances are negated so that Crossed, which detects falling values, detects the ball
        // moving out past the boundary. From 64.9 to 65.1: -64.9 > -65 and -65.1 <= -65.
        if (Crossed(-Flat(last).magnitude, -Flat(p).magnitude, -Scenes.Boundary))
        {
            // The six trigger is offered the ball before the four; a disabled trigger is skipped.
            foreach (Collider trigger in new[] { m.gameManager.sixTrigger, m.gameManager.fourTrigger })
            {
                if (trigger.enabled) trigger.SendMessage("OnTriggerEnter", ballCollider);
            }
        }
        foreach (Fielder fielder in m.fielders)
        {
            // Any fielder whose animator has PickBall set stops the ball.
            if (fielder.GetComponent<Animator>().GetBool("PickBall")) body.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// True only when the value falls past at; ending exactly on at counts as crossed.
    /// </summary>
    static bool Crossed(float from, float to, float at) { return from > at && to <= at; }

    static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

    static void AnimationEvents(MatchScene m)
    {
        Animator bowler = m.bowler.GetComponent<Animator>();
        // The first frame BowlFast is seen starts a 0.8 s wait. After it the trigger is reset and
        // the ball spawned.
        if (bowler.GetBool("BowlFast"))
        {
            if (s_ReleaseAt < 0f) s_ReleaseAt = Time.time + Release;
            else if (Time.time >= s_ReleaseAt)
            {
                s_ReleaseAt = -1f;
                bowler.ResetTrigger("BowlFast");
                m.bowler.SpawnBall();
            }
        }

        Animator batsman = m.batsmanAnimator.GetComponent<Animator>();
        // Any shot bool starts the 0.15 s wait to contact. Then all shot triggers are reset, so
        // later frames start no new wait, and the striker's timing is applied.
        if (Array.Exists(Scenes.Shots, batsman.GetBool))
        {
            if (s_ContactAt < 0f) s_ContactAt = Time.time + Contact;
            else if (Time.time >= s_ContactAt)
            {
                s_ContactAt = -1f;
                foreach (string shot in Scenes.Shots) batsman.ResetTrigger(shot);
                m.batsmanAnimator.SetShotTiming();
            }
        }
    }
}
