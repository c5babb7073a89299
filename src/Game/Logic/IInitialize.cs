namespace Game.Logic {
    /// <summary>
    /// BeanFactory calls Initialize once a bean is registered.
    /// </summary>
    public interface IInitialize {
        void Initialize();
    }

}
