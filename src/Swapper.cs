using System.Collections;
using UnityEngine;

public class Swapper : MonoBehaviour
{
    public float swapDuration = 2.0f;

    public void StartSwap(GameObject objectA, GameObject objectB)
    {
        if(objectA != null && objectB != null)
        {
            StartCoroutine(SwapPositions(objectA, objectB, swapDuration));
        }
    }

    // Coroutine to perform the swap
    public IEnumerator SwapPositions(GameObject a, GameObject b, float duration = 1.5f)
    {
        Vector3 posA = a.transform.position;
        Vector3 posB = b.transform.position;

        // Calculate the center point between the two objects
        Vector3 center = (posA + posB) * 0.5f;

        // Direction from A to B
        Vector3 swapPosition = posB - posA;

        float elapsed = 0f;

        // Determine a rotation axis (could be Vector3.forward for 2D rotation)
        Vector3 rotationAxis = Vector3.Cross(swapPosition, Vector3.forward);

        // The cross product is zero when the swap direction is parallel to forward, so up is used
        // instead.
        if(rotationAxis == Vector3.zero)
        {
            rotationAxis = Vector3.Cross(swapPosition, Vector3.up);
        }

        rotationAxis.Normalize();

        // If duration is zero or less, the loop is skipped and the final snap does the whole swap.
        while(elapsed < duration)
        {
            float t = elapsed / duration;
            float angle = Mathf.Lerp(0, 180, t);

            // Calculate the rotation for this moment
            Quaternion rotation = Quaternion.AngleAxis(angle, rotationAxis);

            // Set each object's position, ensuring they rotate around the "center"
            a.transform.position = center + rotation * (posA - center);
            b.transform.position = center + rotation * (posB - center);

            elapsed += Time.deltaTime;
            yield return null;
        }

        // Snap them to their exact swapped positions (may not match 180° rotation exactly)
        a.transform.position = posB;
        b.transform.position = posA;
    }
}
