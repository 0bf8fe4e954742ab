/*
 * Serializable breadcrumb limits: minimum spacing and interval, optional maximum age, and a count
 * cap.
 */
using UnityEngine;


[System.Serializable]
public struct BreadCrumbSettings
{
  public float minDistance;

  public float minTimeInterval;
  public bool useMaxAge;
  public float maxAge;
  public int maxNumber;
}
