using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Kept across scenes: scene changes with a fade, the progress reset, and sprite loading from
/// StreamingAssets.
/// </summary>
public class MainCtrl : SingletonMonoBehaviour<MainCtrl> {
  private const float FADE_TIME = 0.5f;

  public bool _usePrologue;
  public SpriteRenderer _fade;

  /// <summary>
  /// With iFade, a full-screen sprite fades from iColor to opaque before the scene loads.
  /// </summary>
  public void loadScene(string iSceneName, bool iFade, Color iColor) {
    if (iFade) {
      StartCoroutine(fadeAndLoad(iSceneName, iColor));
    } else {
      SceneManager.LoadScene(iSceneName);
    }
  }

  private IEnumerator fadeAndLoad(string iSceneName, Color iColor) {
    _fade.gameObject.SetActive(true);
    for (float t = 0f; t < FADE_TIME; t += Time.deltaTime) {
      _fade.color = new Color(iColor.r, iColor.g, iColor.b, Mathf.Lerp(iColor.a, 1f, t / FADE_TIME));
      yield return null;
    }
    SceneManager.LoadScene(iSceneName);
    yield return null;
    _fade.gameObject.SetActive(false);
  }

  public void reset() {
    SaveData.GetInstance().reset();
  }

  /// <summary>
  /// Loads StreamingAssets/iPath into the renderer. A missing file is logged and the renderer is
  /// left as it was.
  /// </summary>
  public IEnumerator loadSprite(string iPath, SpriteRenderer iRenderer) {
    WWW aWWW = new WWW("file://" + Application.streamingAssetsPath + "/" + iPath);
    yield return aWWW;
    if (aWWW.error != null) {
      Debug.LogError("loadSprite " + iPath + " : " + aWWW.error);
      yield break;
    }
    Texture2D aTexture = aWWW.texture;
    Sprite aSprite = Sprite.Create(aTexture, new Rect(0, 0, aTexture.width, aTexture.height), new Vector2(0.5f, 0.5f));
    aSprite.name = iPath;
    iRenderer.sprite = aSprite;
  }
}
