/*
 * Shows one organism's DNA as a three-level tree of chromosomes, genes and requirements, with a
 * text label beside it for details of the picked entry. DisplaySelectedItem builds the tree,
 * storing each model object in its node's Tag and wiring a level-specific Selected handler. Each
 * handler reads the Tag back, checks its type and writes that object's details into the shared
 * label.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using GALVENO.Interfaces;
using GALVENO.Organism;

namespace GALVENO.PWControls
{
    /// <summary>
    /// Interaction logic for Genes2D.xaml
    /// </summary>
    public partial class Genes2D : System.Windows.Controls.UserControl, GALVENO.Interfaces.IDisplayUserControl
    {
        #region Declarations, Constructor & Properties

        public bool DisplayEnabled
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public Genes2D()
        {
            InitializeComponent();
        }

        #endregion // Declarations, Constructor & Properties


        public void RenderObjects(IHostingEnvironment hostingEnvironment)
        {
            if (hostingEnvironment == null)
                return;
        }

        public void DisplaySelectedItem(IOrganism organism)
        {
            // A null organism leaves the tree and label from the previous call unchanged.
            if (organism == null)
                return;
            // Clearing both first means entries and details from an earlier organism never mix
            // with the new one.
            treeView.Items.Clear(); 
            label1.Content = null;
            foreach (var chromosome in organism.DNA.Chromosomes)
            {
               var chromosomeNode = new TreeViewItem();
               // Each node is captioned with the object's runtime type, so nodes of the same kind
               // look alike; the Tag tells them apart.
               chromosomeNode.Header = chromosome.GetType();
               chromosomeNode.Selected += this.onSelectedChromosome;
               chromosomeNode.Tag = chromosome;
               treeView.Items.Add(chromosomeNode);
               foreach (var gene in chromosome.Genes)
               {
                   var geneNode = new TreeViewItem();
                   geneNode.Header = gene.GetType();
                   geneNode.Selected += this.onSelectedGene;
                   geneNode.Tag = gene;
                   chromosomeNode.Items.Add(geneNode);

                   foreach (var requirement in gene.Requirements)
                   {
                       var requirementNode = new TreeViewItem();
                       requirementNode.Header = requirement.GetType();
                       requirementNode.Selected += this.onSelectedRequirement;
                       requirementNode.Tag = requirement;
                       geneNode.Items.Add(requirementNode);
                   }
               }
            }
           
        }

        /// <summary>
        /// Selected is a routed event that bubbles, so picking a gene or requirement node also
        /// invokes this handler on its ancestor chromosome node.
        /// </summary>
        public void onSelectedChromosome(object sender, RoutedEventArgs e)
        { 
             if (sender == null)
                return;
             if (!(sender is TreeViewItem))
                return;
             // During bubbling the sender is the ancestor, which is not selected itself; returning
             // here keeps the label showing the entry actually picked.
             if (!((TreeViewItem)sender).IsSelected)
                return;
             if (!(((TreeViewItem)sender).Tag is IChromosome))
                return;
             var chromosome = (IChromosome)(((TreeViewItem)sender).Tag);
             label1.Content = chromosome.ToString() + Environment.NewLine;
        }

        public void onSelectedGene(object sender, RoutedEventArgs e)
        { 
             if (sender == null)
                return;
            if (!(sender is TreeViewItem))
                return;
            if (!((TreeViewItem)sender).IsSelected)
                return;
            if (!(((TreeViewItem)sender).Tag is IGene))
                return;
            var gene= (IGene)(((TreeViewItem)sender).Tag);
            // For a gene with two requirements, the label shows its ToString, then its action type
            // and Actioned flag, then "Requirements : 2", one per line.
            label1.Content = gene.ToString() + Environment.NewLine 
                                + string.Format("Action Type : {0}", gene.ActionType) + Environment.NewLine 
                                + string.Format("Actioned : {0}", gene.Actioned) + Environment.NewLine
                                + string.Format("Requirements : {0}", gene.Requirements.Count);
        }

        public void onSelectedRequirement(object sender, RoutedEventArgs e)
        {
            if (sender == null)
                return;
            if (!(sender is TreeViewItem))
                return;
            if (!((TreeViewItem)sender).IsSelected)
                return;
            if (!(((TreeViewItem)sender).Tag is IRequirement))
                return;
            var requirement = (IRequirement)(((TreeViewItem)sender).Tag);
            // Unlike the other two handlers, this one shows only ToString with no trailing
            // newline.
            label1.Content = requirement.ToString();
        }
    }
}
