using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SkinnerBoxHistory
{
	public bool freeBoxAvailable;
	public List<SkinnerBox> openedBoxes = new List<SkinnerBox>();

	public SkinnerBox LastOpenedBox()
	{
		if (openedBoxes != null && openedBoxes.Count > 0)
		{
			// The last entry is taken as the latest box, so boxes must be appended in the order
			// they are opened.
			return openedBoxes[openedBoxes.Count - 1];
		}
		return null;
	}

	public DateTime DateNextBoxAvailable()
	{
		if (freeBoxAvailable) 
		{
			//at least an hour ago should be past the next box available time no matter what
			return DateTime.Now.AddHours (-1);
		}

		SkinnerBox lastBox = LastOpenedBox();
		// With no box opened yet, the first countdown runs from the install date.
		DateTime lastOpened = GameData.Instance.dateInstalled.value;
		if ( lastBox != null)
		{
			lastOpened = lastBox.dateOpened.value;
		}
		return lastOpened.Add(SkinnerBox.TimeSpanBetweenBoxes());
	}

}
