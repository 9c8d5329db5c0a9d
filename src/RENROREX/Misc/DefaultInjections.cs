namespace RENROREX.Misc {

    /// <summary>
    /// Holds the injector that hands out the shared instances.
    /// </summary>
    public static class DefaultInjections {

        private static readonly Injector _injector = new Injector();

        public static Injector injector {
            get { return _injector; }
        }
    }
}
