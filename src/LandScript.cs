/*
 * Scrolls the ground texture at GameSpeed divided by the object's x scale, so GameSpeed 5 on scale
 * 20 advances the offset 0.25 per second.
 */
using UnityEngine;

public class LandScript : MonoBehaviour
{
    MeshRenderer meshRenderer;

    void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float Speed = GameManager.Instance.GameSpeed / transform.localScale.x;
        meshRenderer.material.mainTextureOffset += (Vector2.right * Speed) * Time.deltaTime;
    }
}
