using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;


#if UNITY_EDITOR
using UnityEditor;
#endif

public class ScreenShot : MonoBehaviour
{
    private int count = 0;

    void Update()
    {
        if (Input.GetKeyDown("k"))
        {
            StartCoroutine(ScreenshotEncode());
        }
    }

    System.Collections.IEnumerator ScreenshotEncode()
    {

        yield return new WaitForEndOfFrame();


        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();


        yield return 0;

        byte[] bytes = texture.EncodeToPNG();
        File.WriteAllBytes(Application.dataPath + @"/testscreen-" + count + ".png", bytes);
        count++;


        DestroyObject(texture);


    }

}
