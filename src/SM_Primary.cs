/*
 * The game's main state machine. Instance is set in OnAwake, which does not call the base, so no
 * "Empty" state is entered. OnStart enters the state named by the default PrimaryState value.
 * GoToState stores the new state and swaps components by the enum member name, so each
 * PrimaryState name needs a matching FS_ class.
 */
using UnityEngine;

public class SM_Primary : StateMachine
{
	public static SM_Primary Instance;
	private PrimaryState _state;

	public PrimaryState state
	{
		get
		{
			return _state;
		}
		private set
		{ 
			_state = value;
		}
	}

	public int currentNumber { get; set; }

	protected override void OnAwake()
	{
		Instance = this;
	}

	protected override void OnStart()
	{
		EnterState( state.ToString() );
	}

	public void GoToState ( PrimaryState state )
	{
		this.state = state;
		ChangeState( state.ToString() );
	}
}
