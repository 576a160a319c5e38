namespace LuaFramework
{
    public class AppConst
    {
        public const string AppName = "Game";
        public const string Channel = "default";

        /// <summary>
        /// The update server: files.txt and every file it lists are fetched from here. A setting,
        /// pointed at this machine by default.
        /// </summary>
        public static string WebUrl = "http://localhost:8080/";
    }
}
