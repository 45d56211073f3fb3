using UnityEngine;

namespace MyExtensions
{
    /// <summary>
    /// Sizes a RectTransform and puts one corner of its rect on a point of the parent's space,
    /// whatever the pivot.
    /// </summary>
    public static class RectTransformExtensions
    {
        public static void SetSize(this RectTransform trans, Vector2 newSize)
        {
            trans.sizeDelta = newSize;
        }

        public static void SetLeftTopPosition(this RectTransform trans, Vector2 newPos)
        {
            trans.SetCornerPosition(newPos, 0f, 1f);
        }

        public static void SetRightTopPosition(this RectTransform trans, Vector2 newPos)
        {
            trans.SetCornerPosition(newPos, 1f, 1f);
        }

        public static void SetLeftBottomPosition(this RectTransform trans, Vector2 newPos)
        {
            trans.SetCornerPosition(newPos, 0f, 0f);
        }

        public static void SetRightBottomPosition(this RectTransform trans, Vector2 newPos)
        {
            trans.SetCornerPosition(newPos, 1f, 0f);
        }

        /// <summary>
        /// The corner is given as a fraction of the rect: (0, 0) bottom left, (1, 1) top right.
        /// The pivot sits at localPosition, so the corner lies (corner - pivot) · size from it.
        /// </summary>
        private static void SetCornerPosition(this RectTransform trans, Vector2 newPos, float cornerX, float cornerY)
        {
            Vector2 size = trans.rect.size;
            trans.localPosition = new Vector3(newPos.x + (trans.pivot.x - cornerX) * size.x, newPos.y + (trans.pivot.y - cornerY) * size.y, trans.localPosition.z);
        }
    }
}
