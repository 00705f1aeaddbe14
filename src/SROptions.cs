using System;
using System.ComponentModel;

/// <summary>
/// Holds debug option members; Current is one shared instance created when the type is first used.
/// </summary>
public class SROptions {
	
	/// <summary>
	/// Singleton object responsible for managing all options
	/// </summary>
	public static SROptions Current {
		get {
			return _current;
		}
	}
	
	static readonly SROptions _current = new SROptions();

	#region Test

	[Category("Test")]
	public void Testing123() {
	}

	#endregion

	#region INotifyPropertyChanged implementation

	/// <summary>
	/// Property changed event, occurs for every property
	/// </summary>
	public event SROptionsPropertyChanged PropertyChanged;
	/// <summary>
	/// Copies nothing; raises PropertyChanged with the given name only when a handler is attached.
	/// </summary>
	public void OnPropertyChanged(string propertyName) {
		if ( PropertyChanged != null)
			PropertyChanged(this, propertyName);
	}

	#endregion
	#region Attributes
	/// <summary>
	/// Marks a property with an allowed numeric range, from min to max.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NumberRangeAttribute : Attribute {
		public readonly double Max;
		public readonly double Min;
		public NumberRangeAttribute(double min, double max) {
			Min = min;
			Max = max;
		}
	}
	
	/// <summary>
	/// Marks a property with the step size used when changing its value.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class IncrementAttribute : Attribute {
		public readonly double Increment;
		public IncrementAttribute(double increment) {
			Increment = increment;
		}
	}
	
	/// <summary>
	/// Gives a property or method a sort priority for ordering among options.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class SortAttribute : Attribute {
		public readonly int SortPriority;
		public SortAttribute(int priority) {
			SortPriority = priority;
		}
	}
	
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
	public sealed class DisplayNameAttribute : Attribute {
		public readonly string Name;
		
		public DisplayNameAttribute(string name) {
			Name = name;
		}
	}

	#endregion
}
