namespace RENROREX.Misc {

    public static class SceneLoader {

        /// <summary>
        /// Menu is the scene the app starts in.
        /// </summary>
        public enum Scene {
            Menu,
            Race
        }

        public static Scene Current { get; private set; }
    }
}
