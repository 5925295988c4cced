/*
 * Loads the "Level 1" scene when the Start Game button is clicked or Space is pressed. Loading by
 * name requires that scene to be in the build settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public Button startGame;

    void OnEnable()
    {
        startGame.onClick.AddListener(StartGame);

    }

    void Start()
    {

    }
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("Level 1");
        }
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Level 1");
    }

}
