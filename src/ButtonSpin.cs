using UnityEngine;

public class ButtonSpin : MonoBehaviour
{
    /// <summary>
    /// Circles the start position at Radius, at Speed radians per second.
    /// </summary>
    public float Speed = 5f, Radius = 0.2f;
    private Vector3 initPos;
    private float arc;
    // Use this for initialization
    void Start()
    {
        initPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        arc += Speed * Time.deltaTime;
        transform.localPosition = initPos + Radius * new Vector3(Mathf.Cos(arc), Mathf.Sin(arc), 0);
    }
}
