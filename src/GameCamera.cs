/*
 * Several times a second, finds the camera point nearest the followed transform and marks it.
 * Start schedules CheckCamPoints, which gives every point the normal material, gives the nearest
 * one the debug material and stores it as targetPoint.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCamera : MonoBehaviour
{
    public Transform follow;
    public Transform[] camPoints;
    public Material debugColor;
    public Material normalColor;
    private Transform targetPoint;
    private Vector3 pos;
    private Vector3 targetPos;
    private Vector3 rot;
    private Vector3 targetRot;
    private Camera cameraC;
    private Transform transformC;

    public GameCamera()
    {
    }

    public virtual void Start()
    {
        this.cameraC = this.camera;
        this.transformC = transform;
        // The first check runs 0.1 seconds after Start and then repeats every 0.3 seconds. Unity
        // finds the method by this name string.
        this.InvokeRepeating("CheckCamPoints", 0.1f, 0.3f);
    }

    public virtual void CheckCamPoints()
    {
        Transform closest = null;
        // A point 1000 units or farther away is never picked. If every point is that far,
        // targetPoint becomes null.
        float closestDistance = 1000f;
        int index = 0;
        Transform[] camPoints = this.camPoints;
        int length = camPoints.Length;
        while (index < length)
        {
            camPoints[index].renderer.material = this.normalColor;
            float distance = Vector3.Distance(camPoints[index].position, this.follow.position);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closest = camPoints[index];
            }

            checked { ++index; }
        }

        if (closest != null)
        {
            closest.renderer.material = this.debugColor;
        }
        this.targetPoint = closest;
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void Main()
    {
    }
}
