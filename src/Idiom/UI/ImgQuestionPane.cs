/*
 * Shows the picture for the current level in the QuestionPane image. On each LEVEL_CHANGE,
 * UpdateUI builds a resource path from the level id. It first tries that path as an imported
 * Sprite, then as a TextAsset of encoded image bytes decoded into a new texture. Only sprites it
 * creates itself are kept in loadedSprite, so they and their textures can be destroyed when the
 * next decoded image arrives. Imported sprites are never destroyed here.
 */
using Game.Domain;
using Game.Logic;
using Game.UI;
using Idiom.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Idiom.UI
{
    public class ImgQuestionPane : UISupport
    {
        Image image;
        Transform loading;
        LevelManager levelManager;
        Sprite loadedSprite;

        public ImgQuestionPane()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            GetGameEventManager().AddListener(Domain.IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
        }

        protected override void InitUI(GameEvent gameEvent = null)
        {
            Transform panel = GameObject.Find("/Canvas/QuestionPane").transform;
            image = panel.Find("Image").GetComponent<Image>();
            loading = panel.Find("Loading");
            Hide(loading);
        }

        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);
            Domain.LevelInfo levelInfo = levelManager.GetCurrentLevel();
            // For a level with id 42 the path is Questions/Images/42, tried first as a Sprite and
            // then as a TextAsset.
            string path = "Questions/Images/" + levelInfo.id;
            Sprite sprite = Game.Util.ResourceLoader.Load<Sprite>(path);
            if (sprite != null)
            {
                Debug.Log("load as sprite : " + path);
                image.sprite = sprite;
            }
            else
            {
                // If neither load succeeds, the image keeps the previous level's sprite.
                TextAsset content = Game.Util.ResourceLoader.Load<TextAsset>(path);
                if (content != null)
                {
                    Debug.Log("load as binary : " + path);
                    // The texture and sprite made for an earlier level are destroyed before new
                    // ones replace them.
                    if (loadedSprite != null)
                    {
                        Object.Destroy(loadedSprite.texture);
                        Object.Destroy(loadedSprite);
                    }
                    // The preferred size only sets the initial texture size. LoadImage resizes the
                    // texture to the decoded image, so the Rect below uses the texture's final
                    // width and height.
                    Texture2D texture2D = new Texture2D((int)image.preferredWidth, (int)image.preferredHeight);
                    texture2D.LoadImage(content.bytes);
                    // Vector2.one / 2 places the pivot at the centre, (0.5, 0.5).
                    loadedSprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), Vector2.one / 2);
                    image.sprite = loadedSprite;
                }
            }
        }
    }
}
