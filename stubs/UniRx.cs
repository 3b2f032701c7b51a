// Stand-in for UniRx's BoolReactiveProperty, handed on to its successor R3.
namespace UniRx
{
	public class BoolReactiveProperty : R3.ReactiveProperty<bool>
	{
		public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
	}
}
