// Small working replacement for iTween, in scaled time: MoveBy moves an object by an amount evenly
// over a time; ShakeRotation turns it back and forth, less and less, and leaves it as it was.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount, rotation;
    float time, elapsed, side = 1;
    bool shake;

    public static void MoveBy(GameObject target, Vector3 amount, float time) { Add(target, amount, time, false); }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time) { Add(target, amount, time, true); }

    static void Add(GameObject target, Vector3 amount, float time, bool shake)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = amount;
        tween.time = time;
        tween.shake = shake;
        tween.rotation = target.transform.eulerAngles;
    }

    void Update()
    {
        float step = Math.Min(Time.deltaTime, time - elapsed);
        elapsed += step;
        side = -side;
        if (!shake) transform.position = transform.position + amount * (step / time);
        else transform.eulerAngles = rotation + amount * (side * (1 - elapsed / time));
        if (elapsed < time) return;
        if (shake) transform.eulerAngles = rotation;
        Destroy(this);
    }
}
