<?xml version="1.0" encoding="utf-8"?>
<!-- A whole DocumentReport as one HTML page. The child nodes of each Text are copied, so that the
     markup that DocumentReport.MakeSubstitutions makes of the texts (MathML, pictures) reaches the
     page as markup. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>

  <xsl:template match="/DocumentReport">
    <html>
      <head>
        <title><xsl:value-of select="Name"/></title>
      </head>
      <body style="font-family: Arial, sans-serif">
        <h1><xsl:value-of select="Name"/></h1>
        <p><b><xsl:value-of select="SubTitle"/></b></p>
        <xsl:apply-templates select="Description | LoadCase"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="Description | LoadCase">
    <h2><xsl:value-of select="Name"/></h2>
    <xsl:apply-templates select="Paragraph | SubSection | DocumentTable | Chapter"/>
  </xsl:template>

  <xsl:template match="Chapter">
    <h3><xsl:value-of select="Name"/></h3>
    <xsl:apply-templates select="Section"/>
  </xsl:template>

  <xsl:template match="Section">
    <h4><xsl:value-of select="Name"/></h4>
    <xsl:apply-templates select="Paragraph | SubSection"/>
  </xsl:template>

  <xsl:template match="SubSection">
    <h5><xsl:value-of select="Name"/></h5>
    <xsl:apply-templates select="Paragraph"/>
  </xsl:template>

  <!-- Status 1 green, 2 red, 3 orange result lines, 4 bold. -->
  <xsl:template match="Paragraph">
    <p>
      <xsl:choose>
        <xsl:when test="@ParagraphStatus = 1">
          <xsl:attribute name="style">color: green; font-weight: bold; font-style: italic</xsl:attribute>
        </xsl:when>
        <xsl:when test="@ParagraphStatus = 2">
          <xsl:attribute name="style">color: red; font-weight: bold; font-style: italic</xsl:attribute>
        </xsl:when>
        <xsl:when test="@ParagraphStatus = 3">
          <xsl:attribute name="style">color: orange; font-weight: bold; font-style: italic</xsl:attribute>
        </xsl:when>
        <xsl:when test="@ParagraphStatus = 4">
          <xsl:attribute name="style">font-weight: bold</xsl:attribute>
        </xsl:when>
      </xsl:choose>
      <xsl:copy-of select="Text/node()"/>
    </p>
  </xsl:template>

  <xsl:template match="DocumentTable">
    <h5><xsl:value-of select="Name"/></h5>
    <table border="1" cellspacing="0" cellpadding="3" width="{Width}" align="{Align}">
      <xsl:for-each select="Row">
        <tr>
          <xsl:for-each select="Column">
            <td align="{Align}">
              <xsl:copy-of select="Text/node()"/>
            </td>
          </xsl:for-each>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>
</xsl:stylesheet>
