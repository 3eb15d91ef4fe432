/*
 * Holds an object with two name strings; the static factory fills in only the class name.
 */
namespace Game
{
    public class luaData
    {
        public object obj;
        public string calssName;
        public string fullName;
        public static luaData object2ViewData(UnityEngine.Vector3 ins, string typeName)
        {
            luaData data = new luaData();
            data.calssName = typeName;
            return data;
        }
    }
}
