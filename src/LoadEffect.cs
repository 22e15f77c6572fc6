using UnityEngine;

/// <summary>A turning loading spinner; FinishLoad removes it.</summary>
public class LoadEffect : MonoBehaviour
{
    const float degreesPerSecond = 360f;

    void Update()
    {
        transform.Rotate(new Vector3(0f, 0f, -degreesPerSecond * Time.deltaTime));
    }

    public void FinishLoad()
    {
        Destroy(gameObject);
    }
}
