using UnityEngine;

public class Knot : MonoBehaviour
{
    public float radius;
    public int numMeridians;
    public int numLongtitude;
    public float duration;

    public GameObject child;

    private float time = 0.0f;
    private Vector3 result;

    public void Start()
    {
        time = 0.0f;
        Knot3(time, duration, out result.x, out result.z, out result.y);
        child.transform.localPosition = result;
    }

    void Update()
    {
        Knot3(time += Time.deltaTime, duration, out result.x, out result.z, out result.y);

        child.transform.localPosition = result;

        if (time >= duration)
        {
            time -= duration;
        }
    }

    void Knot3(float t, float d, out float x, out float y, out float z)
    {
        //latitude angle is angle in Y-Z plane from y axis, starts at 0
        float theta = (t / d) * CurCon.TWOPI * numMeridians;
        //longtitude angle is angle in X-Z plane from z axis, starts at 0
        float varphi = numLongtitude * theta / numMeridians;
        float latitude = 1.0f + Mathf.Cos(varphi) * 0.5f;
        x = radius * Mathf.Cos(theta) * (latitude);
        y = radius * Mathf.Sin(theta) * (latitude);
        z = radius * Mathf.Sin(varphi) * (0.5f);
    }

}
