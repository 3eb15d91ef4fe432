/*
 * Wraps the NGUI atlases, fonts and animation clips used by a widget as reference-counted loans
 * from ResourceManager. Load fetches the shared entry, assigns it to the widget and raises its
 * refCount. unLoad clears the widget field, lowers the count and asks ResourceManager to unload
 * the entry once the count reaches zero. isload keeps repeated Load calls from counting twice, so
 * Load and unLoad are meant to come in pairs.
 */
using UnityEngine;

namespace UI
{
    public class ResourceBase
    {
        /// <summary>
        /// isload is set at the start of Load, before any lookup, so a Load whose lookup returned
        /// null is not tried again until isload is cleared.
        /// </summary>
        public bool isload = false;
        public virtual void Load()
        {

        }

        public virtual void unLoad()
        {
      
        }
    }

    public class ResourceImage : ResourceBase
    {
        public string uiAtlasName = string.Empty;
        public ResourceManager.RefUIAtlas refUIAtlas = null;
        public UISprite uiSprite = null;
        public override void Load()
        {
            if (!isload)
            {
                isload = true;
                if (!string.IsNullOrEmpty(uiAtlasName))
                {
                    // ResourceManager returns a shared entry whose refCount tracks its holders; a
                    // null result leaves the sprite's atlas untouched.
                    this.refUIAtlas = ResourceManager.GetInstance().GetUIAtlas(uiAtlasName);
                    if (this.refUIAtlas == null)
                        return;

                    // The count is raised only when a sprite actually receives the atlas.
                    if (uiSprite != null)
                    {
                        uiSprite.atlas = this.refUIAtlas.atlas;
                        this.refUIAtlas.refCount++;
                    }
                }
            }
        }

        public override void unLoad()
        {
            // Releasing needs both the sprite and the atlas reference; when either is missing,
            // nothing is released and isload stays true.
            if (isload)
            {
                if (uiSprite != null && refUIAtlas != null)
                {
                    uiSprite.atlas = null;

                    // The positive check keeps the count from going below zero. With two sprites
                    // sharing an atlas, the first unLoad takes the count from 2 to 1, and only the
                    // second, reaching 0, unloads the atlas.
                    if (refUIAtlas.refCount > 0)
                    {
                        refUIAtlas.refCount--;
                        if (refUIAtlas.refCount == 0)
                        {
                            ResourceManager.GetInstance().UnLoadUIAtlas(uiAtlasName);
                        }
                    }
                    isload = false;
                }
            }
        }
    }

    public class ResourceLabel : ResourceBase
    {
        public string uiFontName = string.Empty;
        public ResourceManager.RefUIFont refUIFont = null;
        public UILabel uiLabel = null;
        public override void Load()
        {
            if (!isload)
            {
                isload = true;
                if (!string.IsNullOrEmpty(uiFontName))
                {
                    this.refUIFont = ResourceManager.GetInstance().GetUIFont(uiFontName);
                    if (this.refUIFont == null)
                        return;

                    if (uiLabel != null)
                    {
                        uiLabel.bitmapFont = this.refUIFont.font;
                        this.refUIFont.refCount++;
                    }
                }
                else
                {
                    // Without a font name, the label uses the manager's default TrueType font,
                    // which is not counted and is left alone by unLoad.
                    uiLabel.trueTypeFont = ResourceManager.GetInstance().defaultFont;
                }
            }
        }

        public override void unLoad()
        {
            if (isload)
            {
                if (uiLabel != null && refUIFont != null)
                {
                    uiLabel.bitmapFont = null;
                    if (refUIFont.refCount > 0)
                    {
                        refUIFont.refCount--;
                        if (refUIFont.refCount == 0)
                        {
                            ResourceManager.GetInstance().UnLoadUIFont(uiFontName);
                        }
                    }
                    isload = false;
                }
            }
        }
    }

    public class ResourcePopList : ResourceBase
    {
        public string uiFontName = string.Empty;
        /// <summary>
        /// The pop-up list borrows both a font and an atlas, and each is counted and released on
        /// its own.
        /// </summary>
        public string uiAtlasName = string.Empty;
        public ResourceManager.RefUIFont refUIFont = null;
        public ResourceManager.RefUIAtlas refUIAtlas = null;
        public UIPopupList popList = null;
        public override void Load()
        {
            if (!isload)
            {
                isload = true;
                // The font is handled before the atlas, and a font lookup that returns null leaves
                // Load before the atlas is looked up.
                if (!string.IsNullOrEmpty(uiFontName))
                {
                    this.refUIFont = ResourceManager.GetInstance().GetUIFont(uiFontName);
                    if (this.refUIFont == null)
                        return;

                    if (popList != null)
                    {
                        popList.bitmapFont = this.refUIFont.font;
                        this.refUIFont.refCount++;
                    }
                }
                else
                {
                    popList.trueTypeFont = ResourceManager.GetInstance().defaultFont;
                }

                if (!string.IsNullOrEmpty(uiAtlasName))
                {
                    this.refUIAtlas = ResourceManager.GetInstance().GetUIAtlas(uiAtlasName);
                    if (this.refUIAtlas == null)
                        return;

                    if (popList != null)
                    {
                        popList.atlas = this.refUIAtlas.atlas;
                        this.refUIAtlas.refCount++;
                    }
                }
            }
        }

        public override void unLoad()
        {
            if (isload)
            {
                // The font and the atlas are each released when they were taken, so a list with an
                // atlas but no bitmap font still lets go of the atlas.
                if (popList != null && (refUIFont != null || refUIAtlas != null))
                {
                    popList.bitmapFont = null;
                    if (refUIFont != null && refUIFont.refCount > 0)
                    {
                        refUIFont.refCount--;
                        if (refUIFont.refCount == 0)
                        {
                            ResourceManager.GetInstance().UnLoadUIFont(uiFontName);
                        }
                    }
                    // The atlas is released independently of the font, following the same
                    // count-to-zero rule as ResourceImage.
                    popList.atlas = null;
                    if (refUIAtlas != null && refUIAtlas.refCount > 0)
                    {
                        refUIAtlas.refCount--;
                        if (refUIAtlas.refCount == 0)
                        {
                            ResourceManager.GetInstance().UnLoadUIAtlas(uiAtlasName);
                        }
                    }
                    isload = false;
                }
            }
        }
    }

    public class ResourceAnimationClip : ResourceBase
    {
        public string uiClipName = string.Empty;
        public ResourceManager.RefUIAnimationClip refUIClip = null;
        public Animation ani;
        public override void Load()
        {
            if (!isload)
            {
                isload = true;
                if (!string.IsNullOrEmpty(uiClipName))
                {
                    this.refUIClip = ResourceManager.GetInstance().GetUIAnimationClip(uiClipName);
                    if (this.refUIClip == null)
                        return;

                    if (ani != null)
                    {
                        // The clip becomes the Animation's default and is also registered under
                        // its own name; unLoad leaves both the clip and the count as they are.
                        ani.clip = this.refUIClip.clip;
                        ani.AddClip(this.refUIClip.clip, this.refUIClip.clip.name);
                        this.refUIClip.refCount++;
                    }
                }
            }
        }

        public override void unLoad()
        {

        }
    }
}
