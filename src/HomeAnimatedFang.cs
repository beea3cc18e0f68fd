/*
 * Moves one home-screen monster around a TriangleArea with a small state machine. Think picks a
 * walk or a wait once cooldown runs out, WalkTo eases toward a target, and Idle waits. Setup must
 * run first: it places the monster and adds a tap area whose click plays a reaction and pauses the
 * monster for one second.
 */
using UnityEngine;

using Random = UnityEngine.Random;

public class HomeAnimatedFang : MonoBehaviour
{
    public TriangleArea Area;
    public EnemyManager Enemy;

    private float Speed;

    private HomeFangAI Action;

    private Vector3 target;

    private float cooldown;

    public void Setup(int id, TriangleArea area, EnemyManager enemy)
    {
        Area = area;
        Enemy = enemy;

        // Each slot id gets its own draw priority above 25.
        enemy.SetPriority(25 + id);

        transform.localPosition = area.GetRandomPoint();
        Action = HomeFangAI.Think;

        // タップ範囲を作る
        var range = gameObject.AddComponent<BoxCollider>();
        range.center = new Vector3(0, 30, 0);
        range.size = new Vector3(100, 120, 1);

        var trigger = gameObject.AddComponent<UIEventTrigger>();
        EventDelegate.Set(trigger.onClick, () =>
        {
            Action = HomeFangAI.Idle;
            cooldown = 1;

            if (Random.Range(0f, 1f) < 0.75f)
            {
                enemy.SetHit(string.Empty, 1, Random.Range(0f, 1f) >= 0.85f);
                // Flooring a value between 1.0 and 3.99 picks damage1, damage2 or damage3.
                var seName = Random.Range(1.0f, 3.99f);
                SoundManager.PlaySE("damage" + Mathf.FloorToInt(seName));

            }
            else
            {
                enemy.SetSpecial();
                SoundManager.PlaySE("monsterAttack");
            }
        });
    }

    public void Update()
    {
        // Cooldown falls every frame in every state; Think and Idle act only once it reaches zero.
        cooldown -= Time.deltaTime;

        switch (Action)
        {
            case HomeFangAI.Think:
                if (cooldown > 0) return;

                // The monster walks 70% of the time and waits 30%.
                if (Random.Range(0f, 1f) <= 0.7f)
                {
                    DecideMove();
                }
                else
                {
                    DecideWait();
                }

                break;

            case HomeFangAI.Idle:
                DoWait();
                break;

            case HomeFangAI.WalkTo:
                DoMove();
                break;
        }
    }

    private void DecideMove()
    {
        // 適当に動き回ろう
        Speed = Random.Range(60f, 100f);
        Action = HomeFangAI.WalkTo;
        // The target is at least 25 units away where the sampler manages it. A lower y than the
        // current point means a south-facing diagonal, and a lower x means a west-facing one.
        target = Area.GetRandomPointInRange(transform.localPosition, 25f);

        if (target.y < transform.localPosition.y)
        {
            if (target.x < transform.localPosition.x)
            {
                Enemy.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
            }
            else
            {
                Enemy.SetDirection(RogueLib.DIRECTION.SOUTHEAST);
            }
        }
        else
        {
            if (target.x < transform.localPosition.x)
            {
                Enemy.SetDirection(RogueLib.DIRECTION.NORTHWEST);
            }
            else
            {
                Enemy.SetDirection(RogueLib.DIRECTION.NORTHEAST);
            }
        }
    }

    private void DoMove()
    {
        // 真っ直ぐ動く
        var dist = Vector3.Distance(target, transform.localPosition);
        // rate is this frame's step as a fraction of the remaining distance, capped at 1, and the
        // lerp uses rate − 0.9·rate². Example: distance 100, speed 80 and a 0.02 s frame give rate
        // 0.016 and a factor of about 0.0158.
        var rate = Mathf.Min(1, Speed * Time.deltaTime / dist);

        // NOTE
        // Slerpだと中央に切れ込んでしまうので
        // 2次関数の傾きを利用して、最後にわずかに等速を混ぜる
        float a = 0.9f;
        var fix = rate * rate * a;
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, rate - fix);

        // Arrival is when one frame's step covers 99% of the remaining distance. One arrival in
        // five plays an attack and pauses for 1 s.
        if (rate >= 0.99f)
        {
            Action = HomeFangAI.Think;
            cooldown = 0.4f;

            // ときどき攻撃モーションをする
            if (Random.Range(0f, 1f) > 0.8f)
            {
                Enemy.SetAttack(false);
                cooldown = 1f;
            }
            else
            {
                Enemy.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
            }
        }
    }

    private void DecideWait()
    {
        // おとなしくしていよう
        Action = HomeFangAI.Idle;
        cooldown = Random.Range(0.5f, 2f);
        Enemy.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
    }

    private void DoWait()
    {
        // ぼーっとしている
        if (cooldown > 0) return;

        Action = HomeFangAI.Think;
        cooldown = 0.4f;
        Enemy.SetDirection(RogueLib.DIRECTION.SOUTHWEST);
    }
}
