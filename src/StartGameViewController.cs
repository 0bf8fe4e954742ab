using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Opening screen whose only job is to load the gameplay scene.
/// </summary>
public class StartGameViewController : MonoBehaviour
{
    public Button startButton;

    // Start is called before the first frame update
    void Start()
    {
        startButton.onClick.AddListener( () => { StartButtonTouched(); });
    }

    private void StartButtonTouched() {

        // The name must match a scene in the build settings or loading fails at run time.
        SceneManager.LoadScene("GameScene");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
