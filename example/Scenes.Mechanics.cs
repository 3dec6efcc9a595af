// The host's per-scene mechanics: each part builds the pieces its scenes' scripts need.
static partial class Scenes {
	static partial void BuildMovementMechanics(int index, string name);
	static partial void BuildHazardMechanics(int index, string name);
	static partial void BuildLateMechanics(int index, string name);

	static partial void BuildMechanics(int index, string name) {
		BuildMovementMechanics(index, name);
		BuildHazardMechanics(index, name);
		BuildLateMechanics(index, name);
	}
}
