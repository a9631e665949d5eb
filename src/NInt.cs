/*
 * Counter whose implicit int conversion increments value first, so successive conversions yield 1,
 * 2, 3.
 */
namespace TKCApp
{
	public class NInt
	{
        public int value = 0;
        public static implicit operator int(NInt x)
        {
            x.value++;
            return x.value;
        }
    }
}
