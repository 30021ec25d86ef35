/*
 * Exercises the scene-dressing behaviours and the road-item triggers. The first test activates
 * several decorations at once and checks the random material, spin speed, start rotation, offset
 * and hiding each applies. The remaining tests send trigger messages from a collider tagged Player
 * and from an untagged one. Only the player may swap materials or hide renderers, and a trigger
 * left without its renderer must remove itself.
 */
using UnityEngine;
using Xunit;

public class DecorationTests
{
	/// <summary>
	/// Items start inactive, so components can be added and set before the items are switched on.
	/// </summary>
	private static GameObject Item(string name = "Item")
	{
		var item = new GameObject(name);
		item.SetActive(false);
		return item;
	}

	[Fact]
	public void Random_decorations_pick_a_material_spin_turn_move_and_hide()
	{
		Play.NewScene();
		var materials = new[] { new Material(), new Material(), new Material() };
		var tree = Item();
		// The second renderer sits on another object; SetRandomMaterial must give both the same
		// material.
		var renderers = new[] { tree.AddComponent<Renderer>(), Item().AddComponent<Renderer>() };
		Host.Set(tree.AddComponent<SetRandomMaterial>(), "_materials", materials, "_renderers", renderers);
		var rotate = tree.AddComponent<Rotate>();
		Host.Set(tree.AddComponent<SetRandomRotationSpeed>(), "_min", 10f, "_max", 20f, "_rotate", rotate);
		var sign = Item();
		sign.AddComponent<SetRandomRotationStart>();
		var bush = Item();
		bush.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Host.Set(bush.AddComponent<TranslateRandom>(), "_offsetMax", 2f);
		var hidden = Item();
		// With _value 1 the object must end inactive; with 0 it must stay active.
		Host.Set(hidden.AddComponent<TurnOffRandom>(), "_value", 1f);
		var kept = Item();
		Host.Set(kept.AddComponent<TurnOffRandom>(), "_value", 0f);
		foreach (var item in new[] { tree, sign, bush, hidden, kept })
		{
			item.SetActive(true);
		}

		// After one 0.1 s step the tree's y angle must equal speed times 0.1; a speed of 15 gives
		// 1.5.
		Host.Step(0.1f);
		Assert.Contains(renderers[0].material, materials);
		Assert.Same(renderers[0].material, renderers[1].material);
		Assert.InRange(rotate.Vector.y, 10f, 20f);
		Assert.Equal(rotate.Vector.y * 0.1f, tree.transform.eulerAngles.y, 2);
		// The bush is turned 90 degrees in y, yet its offset stays on the ground plane, within 2
		// of the origin in x and z.
		Assert.True(bush.transform.position.y == 0f && Mathf.Abs(bush.transform.position.x) <= 2f && Mathf.Abs(bush.transform.position.z) <= 2f);
		Assert.False(hidden.activeSelf);
		Assert.True(kept.activeSelf);

		Host.Run(0.2f, 0.1f);
		// The sign's start rotation must be a whole number of degrees and not 0.
		var turned = sign.transform.eulerAngles.y;
		Assert.Equal(System.MathF.Round(turned), turned, 2);
		Assert.NotEqual(0f, turned);
	}

	private static (Renderer, Collider, Collider) Road(out GameObject item)
	{
		Play.NewScene();
		item = new GameObject("RoadItem");
		// Only the collider on the object tagged Player should set off road items. The untagged
		// zombie is the negative case.
		var player = new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();
		var zombie = new GameObject("Zombie").AddComponent<Collider>();
		return (item.AddComponent<Renderer>(), player, zombie);
	}

	[Fact]
	public void Road_items_turn_see_through_for_the_player_only_and_back_when_it_leaves()
	{
		foreach (var kind in new[] { typeof(TransparentRoadItemTrigger), typeof(TransparentRoadItemTriggerBillboardAds), typeof(TransparentRoadItemTriggerMultiple) })
		{
			var (renderer, player, zombie) = Road(out var item);
			var normal = new Material();
			var seeThrough = new Material();
			renderer.material = normal;
			// AddComponent is called through reflection because the component type changes on each
			// pass. All three types are then used as TransparentItemTrigger.
			var trigger = (TransparentItemTrigger)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(kind).Invoke(item, null);
			trigger.SetMaterials(normal, seeThrough);
			Host.Set(trigger, kind == typeof(TransparentRoadItemTriggerMultiple) ? "_renderers" : "_renderer",
				kind == typeof(TransparentRoadItemTriggerMultiple) ? new[] { renderer, null } : renderer);

			// An enter from the zombie must leave the normal material in place.
			item.SendMessage("OnTriggerEnter", zombie);
			Assert.Same(normal, renderer.material);
			item.SendMessage("OnTriggerEnter", player);
			Assert.Same(seeThrough, renderer.material);
			item.SendMessage("OnTriggerExit", player);
			Assert.Same(normal, renderer.material);
		}
	}

	[Fact]
	public void A_road_item_without_a_renderer_drops_its_trigger_and_the_destroyed_look_comes_from_the_shared_materials()
	{
		var (renderer, player, _) = Road(out var item);
		var shared = new GameObject("Materials").AddComponent<MaterialRefrences>();
		shared.MaterialDestroyed = new Material();
		shared.MaterialDestroyedTransparent = new Material();
		// One frame passes with the shared materials in place before the trigger is created.
		Host.Step(Play.Frame);
		var trigger = Host.Set(item.AddComponent<TransparentRoadItemTrigger>(), "_renderer", renderer);
		// After SetMaterialsDestroyed, enter and exit switch between the shared
		// destroyed-transparent and destroyed materials instead of the trigger's own pair.
		trigger.SetMaterialsDestroyed();
		item.SendMessage("OnTriggerEnter", player);
		Assert.Same(shared.MaterialDestroyedTransparent, renderer.material);
		item.SendMessage("OnTriggerExit", player);
		Assert.Same(shared.MaterialDestroyed, renderer.material);

		// With the renderer cleared, the next enter must remove the trigger component from the
		// item.
		Host.Set(trigger, "_renderer", null);
		item.SendMessage("OnTriggerEnter", player);
		Assert.Null(item.GetComponent<TransparentRoadItemTrigger>());
	}

	[Fact]
	public void Road_items_hide_their_renderers_while_the_player_is_inside()
	{
		var (renderer, player, zombie) = Road(out var item);
		// The null entry must be passed over while the real renderer is switched off and back on.
		var off = Host.Set(item.AddComponent<TurnOffRoadItemTriggerMultiple>(), "_renderers", new[] { renderer, null });
		item.SendMessage("OnTriggerEnter", zombie);
		Assert.True(renderer.enabled);
		item.SendMessage("OnTriggerEnter", player);
		Assert.False(renderer.enabled);
		item.SendMessage("OnTriggerExit", player);
		Assert.True(renderer.enabled);

		// With the array cleared, the next exit must remove the component.
		Host.Set(off, "_renderers", null);
		item.SendMessage("OnTriggerExit", player);
		Assert.Null(item.GetComponent<TurnOffRoadItemTriggerMultiple>());
	}
}
