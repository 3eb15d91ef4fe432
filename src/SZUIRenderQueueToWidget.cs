/*
 * Each frame, in the editor as well, sets the renderer's shared material render queue to the NGUI
 * widget draw call's queue plus rendererQOffset, skipping results that are not positive. With
 * runOnlyOnce, the component disables itself after its first frame in play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
class SZUIRenderQueueToWidget : MonoBehaviour
{
    public UIWidget widget;
    public bool runOnlyOnce = false;
    public int rendererQOffset = 3000;

    void Update()
    {

        Renderer render = renderer;
        if (widget == null)
        {
            widget = GetComponent<UIWidget>();
        }
        if (widget != null && widget.drawCall != null && render != null)
        {
            int newRenderQueue = widget.drawCall.renderQueue + rendererQOffset;//这些值由驱动队列来排序
            if (newRenderQueue > 0)
            {
                render.sharedMaterial.renderQueue = newRenderQueue;
            }
        }
        if (runOnlyOnce && Application.isPlaying)
        {
            this.enabled = false;
        }
    }
}
