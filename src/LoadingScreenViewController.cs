using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Covers the world while a run is being built: one of the loading paintings under
/// ResourcePaths.PathForLoadingScreen, picked at random.
/// </summary>
public class LoadingScreenViewController : ViewController
{
    public static int numberOfPaintings = 3;

    public Image paintingImage;

    public static LoadingScreenViewController ShowLoadingScreen()
    {
        var vc = ViewControllerManager.GetVC<LoadingScreenViewController>();
        vc.LoadPainting(Random.Range(1, numberOfPaintings + 1));
        vc.Show(false);
        return vc;
    }

    public void LoadPainting(int paintingNumber)
    {
        paintingImage.sprite = Resources.Load<Sprite>(ResourcePaths.PathForLoadingScreen(paintingNumber, false));
    }
}
