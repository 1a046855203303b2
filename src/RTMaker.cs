/*
 * Copies each rendered image through unchanged and keeps a reference to the destination texture.
 */
using UnityEngine;

public class RTMaker : MonoBehaviour
{
	public Texture rt;

	private void OnRenderImage (RenderTexture src, RenderTexture dest)
	{
		Graphics.Blit(src, dest);
		rt = dest;
	}
}
