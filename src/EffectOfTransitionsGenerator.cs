/*
 * Spawns a transition effect at z 0 under this object each time the plane's distance passes the
 * last spawn point by distanceForNextTransition; Restart measures the next one from zero again.
 */
using UnityEngine;

public class EffectOfTransitionsGenerator : MonoBehaviour
{
    [SerializeField]
    GameObject effectOfTransitions;
    float lastDistanceTransition;
    [SerializeField]
    float distanceForNextTransition;

    void Update()
    {
        float distance = PlaneController.getSelf(gameObject).GetDistance();
        if (distance > lastDistanceTransition + distanceForNextTransition)
        {
            lastDistanceTransition = distance;
            var position = transform.position;
            position.z = 0;
            var TransitionEffect = Instantiate(effectOfTransitions, position, Quaternion.identity);
            TransitionEffect.transform.parent = transform;
        }

    }

    public void Restart()
    {
        lastDistanceTransition = 0;
    }
}
