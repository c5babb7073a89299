namespace Game.UI {
    /// <summary>
    /// One pointer source, polled once per tick by InputController.
    /// </summary>
    public interface PointerHandler {
        PointerInfo GetPointer();
        void Update();
        float GetZoom();
        float GetRotate();
    }

}
