/*
 * Scrolls this object's material texture sideways each frame, drifting at BackGrSpeed plus a small
 * share of the game speed, and stops when GameManager sets BackgroundCheck to zero.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    MeshRenderer meshRenderer;
    public float BackGrSpeed = -.01f;

    void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float Speed = (BackGrSpeed - GameManager.Instance.GameSpeed /  transform.localScale.x/ 1000f) * GameManager.Instance.BackgroundCheck;
        meshRenderer.material.mainTextureOffset += (Vector2.right * Speed) * Time.deltaTime;
    }
}
