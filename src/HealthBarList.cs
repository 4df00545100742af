/*
 * Wraps a list of health bars with lookups by each bar's indexID, returning null or -1 when no bar
 * matches.
 */
using MelroLix.ARpg.Game;

public class HealthBarList<T> : SimpleList<T> where T: HealthBar
{
    public T GetItemById(int id)
    {
        int index = this.list.FindIndex(x=>x.indexID == id);
        if (index != -1)
        {
            return this.list[index];
        }
        return default(T);
    }

    public int GetItemIndexById(int id)
    {
        int num = this.list.FindIndex(x=>x.indexID == id);
        return num;
    }
}
