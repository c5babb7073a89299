namespace Game.Logic {
    /// <summary>
    /// BeanFactory calls OnDestroy when the scene ends.
    /// </summary>
    public interface IDestroy {
        void OnDestroy();
    }

}
