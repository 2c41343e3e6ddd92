/*
 * Declares a MoreOddsViewModel subclass with an empty body, adding nothing to it.
 */
using GarreRia.Models;
using MvvmCross.Core.ViewModels;
using System.Linq.Expressions;

namespace GarreRia.ViewModels
{
	public class ScorePlayerOddsViewModel : MoreOddsViewModel
	{
		
	}
}
