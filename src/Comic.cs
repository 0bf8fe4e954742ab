/*
 * Defines comics as ordered lists of panels whose resource paths ComicViewController loads as
 * sprites, one page at a time. Each static factory builds a fresh Comic with its own new list, so
 * changing the panels of one returned comic never touches another. The list order is the reading
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Comic {

	/// <summary>
	/// Read by index from 0, and an empty list makes the viewer's SetPanel(0) throw.
	/// </summary>
	public List<ComicPanel> panels;
	/// <summary>
	/// None of the factories here assign it, so it stays null unless a caller sets it.
	/// </summary>
	public string identifier;

	public static Comic ComicNationalPark() {
		Comic comic = new Comic ();
		comic.panels = new List<ComicPanel>() {
			new ComicPanel("Comics/NationalParks"),

		};
		return comic;
	}

	/// <summary>
	/// Seven panels, AComic1 to AComic7; the viewer loads this one by default in Awake.
	/// </summary>
	public static Comic ComicA() {
		Comic comic = new Comic ();
		comic.panels = new List<ComicPanel>() {
			new ComicPanel("Comics/AComic1"),
			new ComicPanel("Comics/AComic2"),
			new ComicPanel("Comics/AComic3"),
			new ComicPanel("Comics/AComic4"),
			new ComicPanel("Comics/AComic5"),
			new ComicPanel("Comics/AComic6"),
			new ComicPanel("Comics/AComic7"),
		};
		return comic;
	}

	public static Comic ComicB() {
		Comic comic = new Comic ();
		comic.panels = new List<ComicPanel>() {
			new ComicPanel("Comics/BComic1"),
			new ComicPanel("Comics/BComic2"),
			new ComicPanel("Comics/BComic3"),
			new ComicPanel("Comics/BComic4"),
			new ComicPanel("Comics/BComic5"),
			new ComicPanel("Comics/BComic6"),
		};
		return comic;
	}

	public static Comic ComicC() {
		Comic comic = new Comic ();
		comic.panels = new List<ComicPanel>() {
			new ComicPanel("Comics/CComic1"),
			new ComicPanel("Comics/CComic2"),
			new ComicPanel("Comics/CComic3"),
			new ComicPanel("Comics/CComic4"),
			new ComicPanel("Comics/CComic5"),
			new ComicPanel("Comics/CComic6"),
		};
		return comic;
	}

	public static Comic ComicD() {
		Comic comic = new Comic ();
		comic.panels = new List<ComicPanel>() {
			new ComicPanel("Comics/DComic1"),
			new ComicPanel("Comics/DComic2"),
			new ComicPanel("Comics/DComic3"),
			new ComicPanel("Comics/DComic4"),
		};
		return comic;
	}

	public static Comic ComicE() {
		Comic comic = new Comic ();
		comic.panels = new List<ComicPanel>() {
			new ComicPanel("Comics/EComic1"),
			new ComicPanel("Comics/EComic2"),
			new ComicPanel("Comics/EComic3"),
			new ComicPanel("Comics/EComic4"),
			new ComicPanel("Comics/EComic5"),
		};
		return comic;
	}

}
