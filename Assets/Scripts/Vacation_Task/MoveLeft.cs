/*
 * Slides the object along its local negative x at speed units per second.
 */
using UnityEngine;

public class MoveLeft : MonoBehaviour
{
    [SerializeField] private float speed = 0.1f;

    private void Start()
    {

    }

    private void Update()
    {
        transform.localPosition += new Vector3(-speed, 0, 0) * Time.deltaTime;
    }
}
