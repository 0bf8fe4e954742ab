/*
 * Holds an ordered list of world segment tags; the field starts null until assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckpointSequence  {
  public List<WorldSegmentTag.Value> segments;
}
